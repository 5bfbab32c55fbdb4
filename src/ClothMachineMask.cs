/*
 * Lowers a mask from maxY by the handle's total dragged distance times moveRatioCrossHandle. Once
 * it reaches minY it marks itself complete, and the arms reuse this same ratio.
 */
using UnityEngine;

namespace privetia
{
    public class ClothMachineMask : MonoBehaviour
    {
        public Transform parent;
        public ClothMachineHadle handle;
        public float minY;  
        public float maxY;  
        public float moveRatioCrossHandle;
        /// <summary>
        /// Set on the first frame the computed y falls below minY; nothing here clears it.
        /// </summary>
        private bool isComplete = false;

        public bool IsComplete { get { return isComplete; } }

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
            // For example, maxY 3, ratio 0.5 and distance 4 give y = 3 - 2 = 1.
            float y = maxY - handle.MovedDistance * moveRatioCrossHandle;
            if (y < minY)
            {
                y = minY;
                isComplete = true;
            }
            transform.localPosition = new Vector3(transform.localPosition.x, y);
        }
    }

}
