/*
 * Makes the arm follow the handle. Each frame, its local x is mapped linearly from the handle's
 * ratio onto the range minX to maxX, and y is kept. The gizmo draws that range in the parent's
 * space.
 */
namespace privetia
{
    using UnityEngine;

    public class ClothMachineArm : MonoBehaviour
    {
        public Transform parent;
        public ClothMachineHadle handle;
        public float minX;
        public float maxX;

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector2 start = new Vector3(minX, transform.localPosition.y);
            Vector2 end = new Vector3(maxX, transform.localPosition.y);
            start = parent.TransformPoint(start);
            end = parent.TransformPoint(end);
            Gizmos.DrawLine(start, end);
        }

        private void Update()
        {
            // Example: with minX -1, maxX 3 and ratio 0.5, x is 4 * 0.5 - 1 = 1.
            transform.localPosition = new Vector2((maxX - minX) * handle.RatioOfPositionOnTheLimit + minX, transform.localPosition.y);
        }
    }
}
