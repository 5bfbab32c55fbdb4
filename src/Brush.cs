/*
 * Draggable brush tool. Pressing swaps to the dragged sprite and cancels any active hint, and
 * dragging makes it follow the mouse. Releasing sends it back along a parabola to its starting
 * point, and the onMoveFinished listener then restores the normal sprite. Other code reads
 * IsDraging and calls PlayAudioEffectBrush while the brush is dragged over liquid.
 */
using UnityEngine;

namespace privetia
{
    public class Brush : MonoBehaviour
    {
        public SpriteRenderer spriteRendererNormal;
        public SpriteRenderer spriteRendererDraged;

        public IParabolicTo parabolicTo;

        public float liquidDecreaseNumberPerTime;

        public AudioClip audioBrush;

        private Vector2 orgPosition;

        private float currentAudioPlayedTime;

        public bool isTiping;

        private bool isDraging;

        public bool IsDraging
        {
            get
            {
                return isDraging;
            }
        }

        void Start()
        {
            // Home point for the return arc, captured once, so moving the brush in the scene after
            // Start does not change where it returns.
            orgPosition = transform.position;

            parabolicTo.onMoveFinished.AddListener(SetNormalSprite);
        }

        private void OnMouseDown()
        {
            isDraging = true;
            SetDragedSprite();

            if (isTiping)
            {
                TipHand.GetInstance().Stop();
                isTiping = false;
            }
        }

        private void SetDragedSprite()
        {
            spriteRendererNormal.enabled = false;
            spriteRendererDraged.enabled = true;
        }

        private void SetNormalSprite()
        {
            spriteRendererNormal.enabled = true;
            spriteRendererDraged.enabled = false;
        }

        private void OnMouseUp()
        {
            isDraging = false;
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
        }

        private void OnMouseDrag()
        {
            // Keeps the brush's own depth, because the converted mouse point carries the camera's
            // z rather than the sprite's.
            float z = transform.position.z;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = z;
            transform.position = pos;
        }

        public void PlayAudioEffectBrush()
        {
            // Plays the sound at most once per 0.2 s of game time. For example, calls at 1.0 s and
            // 1.1 s give one sound, because 0.1 is not greater than 0.2.
            if (Time.time - currentAudioPlayedTime > 0.2f)
            {
                AudioPlayer.GetInstance().PlayAudio(this, audioBrush, -1, 0, 0.3f);
                currentAudioPlayedTime = Time.time;
            }
        }

        public void Tip()
        {
            // Sets isTiping so that the next press on the brush stops the hint.
            TipHand.GetInstance().TipSlideLine(transform.position, Vector2.zero, 2, 3, 0, 0.5f);
            isTiping = true;
        }
    }
}
