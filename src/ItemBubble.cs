/*
 * Moves a bubble sprite along an arc while scaling it, then returns it to its pool. FlyTo resets
 * position and scale and rewires the finish event so the caller's callback runs before Recycle. It
 * then starts the move and the scale with the same duration.
 */
using UnityEngine;
using UnityEngine.Events;
namespace privetia
{
    public class ItemBubble : MonoBehaviour
    {
        public ItemBubblePool bubblePool;
        public SpriteRenderer spriteRenderer;
        public IParabolicTo parabolicTo;
        public IScaleTo scaleTo;

        public Vector2 startScale;
        public Vector2 endScale;
        public void SetSprite(Sprite sprite)
        {
            spriteRenderer.sprite = sprite;
        }

        public void FlyTo(Vector2 startPosition, Vector2 targetPosition, UnityAction callback)
        {
            transform.position = startPosition;
            transform.localScale = startScale;
            // Clears listeners from earlier flights, so a reused bubble neither fires old
            // callbacks nor recycles twice.
            parabolicTo.onMoveFinished.RemoveAllListeners();
            if (callback != null)
            {
                parabolicTo.onMoveFinished.AddListener(callback);
            }
            parabolicTo.onMoveFinished.AddListener(Recycle);
            // Flips the sign of the gravity at random, half the time each way, so the arc can bend
            // to either side.
            float gravity = Random.value > .5f ? parabolicTo.gravity : -parabolicTo.gravity;
            parabolicTo.ParabolicTo(targetPosition, parabolicTo.time, gravity);
            // Uses the move's time, so the scale finishes when the move does.
            scaleTo.ScaleTo(endScale, parabolicTo.time);
        }

        void Recycle()
        {
            bubblePool.Throw(this);
        }
    }
}
