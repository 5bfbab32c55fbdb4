/*
 * Runs the stirring step in _MixSoup. The spoon flies to startPosition; the player presses and
 * drags it, and a release within detectRange of detectPosition ends the wait. The spoon then hides
 * its sprite while the pot plays its own mixing animation, reappears and flies back to where Start
 * recorded it. Pressing sets the Pick bool. A release outside the range clears it and sends the
 * spoon back to startPosition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class Spoon : MonoBehaviour
    {
        public Pot pot;
        public Animator animator;
        public SpriteRenderer spriteRenderer;
        public IParabolicTo parabolicTo;
        public Collider2D collider;
        [Space]
        public Vector2 startPosition;
        public Vector2 detectPosition;
        public float detectRange;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;

        Vector2 orgPosition;
        bool isInTargetRange = false;

        int pickBoolHash = Animator.StringToHash("Pick");

        private void Start()
        {
            orgPosition = transform.position;
        }
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
        }

        private void OnMouseDown()
        {
            animator.SetBool(pickBoolHash, true);
        }
        private void OnMouseUp()
        {
            // The comparison is strict, so a release exactly detectRange away counts as a miss.
            if (Vector2.Distance(transform.position, detectPosition) < detectRange)
            {
                isInTargetRange = true;
            }
            else
            {
                // 回到原位
                animator.SetBool(pickBoolHash, false);
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            }
        }
        private void OnMouseDrag()
        {
            float orgZPosition = transform.position.z;
            // The pointer's world position replaces x and y, while the spoon keeps its current z.
            var mousePosition = (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = orgZPosition;
            transform.position = mousePosition;
        }
        void SetInteractable(bool value)
        {
            collider.enabled = value;
        }
        void SetVisible(bool value)
        {
            spriteRenderer.enabled = value;
        }

        public IEnumerator _MixSoup()
        {
            yield return _Appear();
            yield return _MoveToTargetPosition();
            // The sprite is hidden during pot._MixSoupAnimation, which triggers the spoon on the
            // pot's own animator, so only one spoon is visible.
            SetVisible(false);
            yield return pot._MixSoupAnimation();
            SetVisible(true);
            yield return _Disappear();
        }
        IEnumerator _MoveToTargetPosition()
        {
            // Enabling the collider lets the mouse callbacks reach this object. It is turned off
            // once the drop succeeds, so the spoon cannot be dragged during mixing.
            SetInteractable(true);
            while (!isInTargetRange)
            {
                yield return null;
            }
            SetInteractable(false);
           
        }
        IEnumerator _Appear()
        {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }
        IEnumerator _Disappear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
        }
    }

}
