/*
 * A Cutable pumpkin. When it is cut, it shows the knife's slice effect, plays a sound, tells each
 * child to fall away and hides its own sprites and collider. As a child, BeCutOff marks it as cut,
 * reactivates it and slides it by cutOffOffset in world space.
 */
using UnityEngine;

namespace privetia
{
    public class PumpkinCutable : Cutable
    {
        public SpriteRenderer[] spriteRenderers;
        public Collider2D collider;
        public IMoveTo moveTo;
        [Space]
        public Knife knife;
        public Vector2 cutOffOffset;
        public AudioClip audioCut;

        public override void CutOff(Vector2 position, Vector2 sliceVector)
        {
            knife.ShowEffect(position, sliceVector);
            PlayCutAudio();
            ChildrenCutOff();
            // Only the renderers and collider are disabled; the GameObject itself stays active.
            SetVisible(false);
        }
        void ChildrenCutOff()
        {
            for (int i = 0; i < children.Length; i++)
            {
                children[i].BeCutOff();
            }
        }
        void SetVisible(bool value)
        {
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                spriteRenderers[i].enabled = value;
            }
            collider.enabled = value;
        }
        public override void BeCutOff()
        {
            isBeCutOff = true;
            IsCanBeCut = true;
            gameObject.SetActive(true);
            // Example: a piece at (2,0) with cutOffOffset (0.5,-0.3) moves to (2.5,-0.3).
            moveTo.MoveTo(transform.position + (Vector3)cutOffOffset, moveTo.time, IMoveTo.Mode.World);
        }

        void PlayCutAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioCut);
        }
    }

}
