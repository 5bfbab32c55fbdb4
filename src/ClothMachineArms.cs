/*
 * Moves the object down its parent's local Y range as the handle is dragged. It uses the mask's
 * distance-times-ratio formula, and it exposes how far along that range it has travelled so the
 * button can follow.
 */
using UnityEngine;

namespace privetia
{
    public class ClothMachineArms : MonoBehaviour
    {
        public Transform parent;
        public ClothMachineHadle handle;
        public ClothMachineMask mask;
        public float minY;
        public float maxY;
        /// <summary>
        /// Fraction of the range covered from the top: 0 at maxY and 1 at minY. For example, maxY
        /// 4, minY 0 and y 1 give (4 - 1) / 4 = 0.75.
        /// </summary>
        public float RatioOfTheArmsPosition
        {
            get
            {
                return (maxY - transform.localPosition.y) / (maxY - minY);
            }
        }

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
            float y = maxY - handle.MovedDistance * mask.moveRatioCrossHandle;
            if (y < minY)
            {
                y = minY;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, y);
        }
    }

}
