/*
 * Runs the salt step through _AddToPot. The shaker flies in, and the player drags it until it is
 * released within detectRange of detectPosition. It then snaps to targetPosition, plays the Add
 * trigger for addAnimationTime and flies back to the position recorded in Start. A hint hand
 * traces the expected drag until the drop succeeds. A drop outside the range sends the shaker back
 * to startPosition with the disappear clip, and the player can try again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class Salt : MonoBehaviour
    {
        public Animator animator;
        public IParabolicTo parabolicTo;
        public Collider2D collider;
        public ParticleSystem effectSalt;
        [Space]
        public Vector2 startPosition;
        public Vector2 targetPosition;
        public Vector2 detectPosition;
        public float detectRange;
        public float addAnimationTime;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioAddSalt;

        Vector2 orgPosition;
        bool isInTargetRange = false;

        int addTriggerHash = Animator.StringToHash("Add");

        private void Start()
        {
            orgPosition = transform.position;
        }
        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }
        private void OnMouseUp()
        {
            // The comparison is strict: with detectRange 0.5, a drop exactly 0.5 away is rejected.
            if (Vector2.Distance(transform.position, detectPosition) < detectRange)
            {
                isInTargetRange = true;
            }
            else
            {
                // 回到原位
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            }

        }
        private void OnMouseDrag()
        {
            float orgZPosition = transform.position.z;
            // Dropping z through the Vector2 cast and then restoring it keeps the shaker at its
            // own depth while it follows the pointer.
            var mousePosition = (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = orgZPosition;
            transform.position = mousePosition;
        }
        void SetInteractable(bool value)
        {
            collider.enabled = value;
        }

        public IEnumerator _AddToPot()
        {
            yield return _Appear();
            yield return _MoveToTargetPosition();
            yield return _AddSalt();
            yield return _Disappear();
        }

        IEnumerator _MoveToTargetPosition()
        {
            // The hint hand shows a parabolic slide from the shaker to targetPosition while the
            // player drags.
            TipHand.GetInstance().TipSlideParabolic(gameObject,targetPosition);

            SetInteractable(true);
            while (!isInTargetRange)
            {
                yield return null;
            }
            SetInteractable(false);
            // Cleared after use, so a later run of _AddToPot waits for a fresh drop.
            isInTargetRange = false;
            // Snapping makes the pour position exact, wherever inside the circle the shaker was
            // dropped.
            transform.position = targetPosition;

            TipHand.GetInstance().Stop();
        }
        IEnumerator _AddSalt()
        {
            animator.SetTrigger(addTriggerHash);
            // This waits a fixed time instead of reading animator state, so addAnimationTime sets
            // how long the add step lasts.
            yield return new WaitForSeconds(addAnimationTime);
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
        void PlayAddSaltEffect()
        {
            PlayAddSaltAudio();
            effectSalt.Play();
        }
        void StopAddSaltEffect()
        {
            effectSalt.Stop();
        }
        void PlayAddSaltAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAddSalt);
        }
    }

}
