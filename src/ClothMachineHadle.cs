/*
 * Lets the player drag a handle sideways along a clamped local X range and adds up the total
 * distance it travels. The mask and the arms read that total to move downward.
 */
using UnityEngine;

namespace privetia {
    public class ClothMachineHadle : MonoBehaviour {

        public ClothMachine clothMachine;

        public Transform parent;
        public float minX;
        public float maxX;
        /// <summary>
        /// Position along the range as a fraction: x 3 with minX 1 and maxX 5 gives 0.5.
        /// </summary>
        public float RatioOfPositionOnTheLimit
        {
            get
            {
                return (transform.localPosition.x - minX) / (maxX - minX);
            }
        }
        /// <summary>
        /// Adds the length of every drag step, back-and-forth included, so it only ever grows.
        /// </summary>
        private float movedDistance;
        public float MovedDistance
        {
            get
            {
                return movedDistance;
            }
        }
        void OnDrawGizmosSelected () {
            Gizmos.color = Color.red;
            Vector3 maxX_LocalPosition = new Vector3(maxX, transform.localPosition.y, 0);
            Vector3 minX_LocalPosition = new Vector3(minX, transform.localPosition.y, 0);
            Vector2 maxX_Position = parent.TransformPoint(maxX_LocalPosition);
            Vector2 minX_Position = parent.TransformPoint(minX_LocalPosition);
            Gizmos.DrawLine(maxX_Position, minX_Position);
        }
        /// <summary>
        /// Does nothing while the cloth machine is not interactable. Otherwise the mouse position
        /// is converted into the parent's local space before clamping.
        /// </summary>
        void OnMouseDrag () {
            if (!clothMachine.Interactable)
                return;
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 localPosition = parent.InverseTransformPoint(mousePosition);
            Vector2 position = Trim(localPosition);
            movedDistance += Vector2.Distance(position, transform.localPosition);
            transform.localPosition = position;
        }

        /// <summary>
        /// Clamps x into [minX, maxX] and keeps the current y, so the handle only slides
        /// horizontally.
        /// </summary>
        private Vector2 Trim(Vector2 vector)
        {
            if (vector.x < minX) vector.x = minX;
            else if (vector.x > maxX) vector.x = maxX;

            vector.y = transform.localPosition.y;
            return vector;
        }
    }

}
