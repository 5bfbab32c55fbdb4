/*
 * Brings a wheat bundle in along a parabola and waits for the player to drag it onto the machine.
 * A release within detectRange of targetPosition ends the wait. A release elsewhere flies the
 * bundle back to startPosition with a sound. On success the collider is turned off, the wheats
 * child object is hidden and the hint hand stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class WheatsForMachine : MonoBehaviour
    {
        public IParabolicTo parabolicTo;
        public Collider2D collider;
        [Space]
        public GameObject wheats;
        public Vector2 targetPosition;
        public Vector2 startPosition;
        /// <summary>
        /// Radius around targetPosition itself; there is no separate detect point.
        /// </summary>
        public float detectRange; 
        public AudioClip audioPopUp;
        public AudioClip audioPopBack;


        bool isInTargetRange = false;
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(targetPosition, detectRange);
        }

        private void OnMouseUp()
        {
            // Example: with detectRange 1, a release 0.9 from targetPosition succeeds, but exactly
            // 1 does not.
            if (Vector2.Distance(transform.position, targetPosition) < detectRange)
            {
                isInTargetRange = true;
            }
            else
            {
                // 回到原位
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
            }
        }
        private void OnMouseDrag()
        {
            float orgZPosition = transform.position.z;
            var mousePosition = (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = orgZPosition;
            transform.position = mousePosition;
        }
        public IEnumerator _MoveToTargetPosition()
        {
            TipHand.GetInstance().TipSlideParabolic(gameObject, targetPosition);

            SetInteractable(true);
            while (!isInTargetRange)
            {
                yield return null;
            }
            SetInteractable(false);

            // Only the wheats child is deactivated; this object and its script stay active.
            SetVisible(false);
            TipHand.GetInstance().Stop();
        }
        void SetInteractable(bool value)
        {
            collider.enabled = value;
        }
        void SetVisible(bool value)
        {
            wheats.SetActive(value);
        }
        public IEnumerator _Appear()
        {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp);
        }
    }
}
