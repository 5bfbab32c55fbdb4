/*
 * Keeps a pumpkin piece sliding horizontally in a pan. UpdatePosition shifts it against an offset,
 * scaled by a friction rate chosen per instance in Start. Update then clamps its local x into the
 * min/max range.
 */
using UnityEngine;

namespace privetia
{
    public class PumpkinInPan : MonoBehaviour
    {
        public float minAxisXRange;
        public float maxAxisXRange;
        public float maxFrictionRate;
        public float minFrictionRate;

        float frictionRate;
        private void Start()
        {
            // The float overload of Random.Range is inclusive at both ends, so each piece gets its
            // own rate in [min, max].
            frictionRate = Random.Range(minFrictionRate, maxFrictionRate);
        }
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(new Vector2(minAxisXRange, transform.position.y), new Vector2(maxAxisXRange, transform.position.y));
        }
        public void UpdatePosition(Vector2 offset)
        {
            // Moves opposite to the offset: offset.x 2 with frictionRate 0.5 moves the piece 1
            // unit left. The shift is in world x, while Update clamps local x.
            float newPositionX = transform.position.x - offset.x * frictionRate;
            transform.position = new Vector2(newPositionX, transform.position.y);

        }
        private void Update()
        {
            if (transform.localPosition.x < minAxisXRange)
            {
                transform.localPosition = new Vector2(minAxisXRange, transform.localPosition.y);
            }
            else if (transform.localPosition.x > maxAxisXRange)
            {
                transform.localPosition = new Vector2(maxAxisXRange, transform.localPosition.y);
            }
        }
    }
}
