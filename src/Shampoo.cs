/*
 * Lets the player drag a shampoo bottle onto the animal in the shower. While held, the bottle
 * follows the mouse drawn above other sprites. Once it enters validRect with an animal ready, the
 * Put animation plays and input locks. OnPutAnimationFinish unlocks input and sends the bottle
 * back to its start along a parabola. The parabola's onMoveFinished event is wired in Start to
 * restore the cached sorting orders.
 */
using UnityEngine;

namespace privetia
{
    public class Shampoo : MonoBehaviour
    {
        public Animator animator;
        public SpriteRenderer spriteRendererBottle;
        public SpriteRenderer spriteRendererHead;
        public IParabolicTo parabolicTo;
        public AnimalSelect animalSelect;
        public ParticleSystem effectLiquid;
        public int dragSortingOrderBottle;
        public int dragSortingOrderHead;
        public Rect validRect;
        public int emitCount;
        public float liquidIncreasePerTime;
        public AudioClip audioSpray;

        private int orgSortingOrderBottle;
        private int orgSortingOrderHead;
        private Vector2 orgPosition;
        /// <summary>
        /// Set by Tip, so the next press stops the hint hand once.
        /// </summary>
        private bool isTiping;


        private int putTriggerHash = Animator.StringToHash("Put");
        /// <summary>
        /// Cleared when Put starts. It blocks press, drag and release alike, so letting go
        /// mid-animation does not send the bottle home.
        /// </summary>
        private bool isInteractable = true;

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // Draws the rect's four edges, two from min and two back from max. For example, with
            // min (0,0) and size (4,2), the lines run to (4,0) and (0,2), then from (4,2) to (0,2)
            // and (4,0).
            Gizmos.DrawLine(validRect.min, validRect.min + new Vector2(validRect.width, 0));
            Gizmos.DrawLine(validRect.min, validRect.min + new Vector2(0, validRect.height));
            Gizmos.DrawLine(validRect.max, validRect.max - new Vector2(validRect.width, 0));
            Gizmos.DrawLine(validRect.max, validRect.max - new Vector2(0, validRect.height));
        }

        private void Start()
        {
            orgSortingOrderBottle = spriteRendererBottle.sortingOrder;
            orgSortingOrderHead = spriteRendererHead.sortingOrder;
            orgPosition = transform.position;
            parabolicTo.onMoveFinished.AddListener(SetOrgSortingOrder);
        }

        private void SetHightSortingOrder()
        {
            spriteRendererBottle.sortingOrder = dragSortingOrderBottle;
            spriteRendererHead.sortingOrder = dragSortingOrderHead;
        }

        private void SetOrgSortingOrder()
        {
            spriteRendererBottle.sortingOrder = orgSortingOrderBottle;
            spriteRendererHead.sortingOrder = orgSortingOrderHead;
        }

        private void OnMouseDown()
        {
            if (!isInteractable)
                return;
            SetHightSortingOrder();
            if (isTiping)
            {
                TipHand.GetInstance().Stop();
                isTiping = false;
            }
        }

        private void OnMouseUp()
        {
            if (!isInteractable)
                return;
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
        }

        private void OnMouseDrag()
        {
            if (!isInteractable)
                return;
            // Only x and y follow the mouse. Keeping z holds the bottle at its own depth.
            float z = transform.position.z;
            var target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            target.z = z;
            transform.position = target;

            if (IsInValidRect() && animalSelect.IsAnimalReady())
            {
                animator.enabled = true;
                animator.SetTrigger(putTriggerHash);
                isInteractable = false;
            }
        }

        private bool IsInValidRect()
        {
            // Converting Vector3 to Vector2 drops z, so only x and y are tested.
            return validRect.Contains(transform.position);
        }

        private void OnPutAnimationFinish()
        {
            // This must come before OnMouseUp, whose guard would otherwise return early and leave
            // the bottle where it was dropped.
            isInteractable = true;
            animator.enabled = false;
            OnMouseUp();
        }

        private void Emit()
        {
            effectLiquid.Emit(emitCount);
            // Each emission adds liquidIncreasePerTime to the current shower animal. Put only
            // starts while IsAnimalReady is true.
            animalSelect.CurrentShowerAnimal.IncreaseLiquid(liquidIncreasePerTime);
            animalSelect.CurrentShowerAnimal.Shampooed = true;
        }

        private void PlayAudioSpray()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioSpray);
        }

        public void Tip()
        {
            TipHand.GetInstance().TipSlideLine(transform.position, Vector2.zero, 2f, 3, 0f, 0.5f);
            isTiping = true;
        }
    }
}
