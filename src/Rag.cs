/*
 * Draggable rag tool. Pressing raises its sprite sorting order and cancels any active hint, and
 * dragging makes it follow the mouse. Releasing arcs it back to its starting point, where the
 * original order is restored. Foam and liquid patches read IsDraging and its decrease amounts for
 * each touch, and they call PlayAudioEffectRag.
 */
using UnityEngine;

namespace privetia
{
    public class Rag : MonoBehaviour
    {
        public SpriteRenderer spriteRenderer;
        public IParabolicTo parabolicTo;
        public Collider2D collider;

        public int dragSortingOrder;

        public float foamsDecreaseNumberPerTime;
        public float waterDecreaseNumberPerTime;
        public float liquidDecreaseNumberPerTime;

        public AudioClip audioRag;
        private float currentAudioPlayedTime;

        private int orgSortingOrder;
        private Vector2 orgPosition;

        private bool isDraging;
        public bool IsDraging
        {
            get
            {
                return isDraging;
            }
        }

        private bool isTiping;

        void Start()
        {
            // Captured before any drag, so the return arc can restore this order.
            orgSortingOrder = spriteRenderer.sortingOrder;

            orgPosition = transform.position;

            parabolicTo.onMoveFinished.AddListener(SetOrgOrder);
        }

        private void SetOrgOrder()
        {
            spriteRenderer.sortingOrder = orgSortingOrder;
        }

        private void OnMouseDown()
        {
            isDraging = true;
            spriteRenderer.sortingOrder = dragSortingOrder;

            if (isTiping)
            {
                TipHand.GetInstance().Stop();
                isTiping = false;
            }
        }

        private void OnMouseUp()
        {
            isDraging = false;
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
        }

        private void OnMouseDrag()
        {
            // Keeps the rag's own z, because the converted mouse point carries the camera's z.
            float z = transform.position.z;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = z;
            transform.position = pos;
        }

        public void PlayAudioEffectRag()
        {
            // Plays at most once per 0.2 s of game time. For example, touches at 2.0 s and 2.15 s
            // give one sound.
            if (Time.time - currentAudioPlayedTime > 0.2f)
            {
                AudioPlayer.GetInstance().PlayAudio(this, audioRag, -1, 0, 1f);
                currentAudioPlayedTime = Time.time;
            }
        }

        public void Tip()
        {
            TipHand.GetInstance().TipSlideLine(transform.position, Vector2.zero, 2, 3, 0, 0.5f);
            // Sets isTiping so that the next press on the rag stops the hint.
            isTiping = true;
        }
    }
}
