/*
 * Copies the arms' progress onto its own local Y range every frame, so the button sinks from maxY
 * toward minY as the arms do. When selected, the gizmo draws that range in the parent's space.
 */
using UnityEngine;

namespace privetia
{
    public class ClothMachineButton : MonoBehaviour
    {
        public Transform parent;
        public ClothMachineArms arms;
        public float minY;
        public float maxY;

        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Vector3 maxY_LocalPosition = new Vector3(transform.localPosition.x, maxY, 0);
            Vector3 minY_LocalPosition = new Vector3(transform.localPosition.x, minY, 0);
            Vector2 maxY_Position = parent.TransformPoint(maxY_LocalPosition);
            Vector2 minY_Position = parent.TransformPoint(minY_LocalPosition);
            Gizmos.DrawLine(maxY_Position, minY_Position);
        }
        void Update()
        {
            // Maps the arms' ratio into this range: a ratio of 0.75 with maxY 2 and minY 0 gives y
            // = 2 - 0.75 * 2 = 0.5.
            float y = maxY - arms.RatioOfTheArmsPosition * (maxY - minY);
            if (y < minY)
            {
                y = minY;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, y);
        }
    }
}
