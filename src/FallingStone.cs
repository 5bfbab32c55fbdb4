/*
 * A pooled stone thrown along a parabola. On landing it returns to the StonePool, plays its damage
 * effect and sound, shakes the camera and runs the thrower's callback.
 */
using UnityEngine;

namespace privetia
{
    public class FallingStone : MonoBehaviour
    {
        public Vector3 OriginalScale = Vector3.one;

        public CameraControler cameraControler;

        public SpriteRenderer spriteRenderer;

        public StonePool stonePool;

        public ScoreControler scoreControler;

        public IParabolicTo parabolicTo;



        public Renderer rendererEffect;
        public ParticleSystem effectDamage;
        public int emitNumber;

        public AudioClip[] audioFalls;

        public AudioClip audioDamage;

        private int currentSortingOrder;




        private void AddBaseListeners()
        {
            parabolicTo.onMoveFinished.AddListener(Recycle);
            parabolicTo.onMoveFinished.AddListener(PlayEffectDamage);
            parabolicTo.onMoveFinished.AddListener(PlayCameraShake);
        }

        public void ThrowOut(Vector3 scale, Vector2 from, Vector2 to, int sortingOrder, UnityEngine.Events.UnityAction callback)
        {
            // The sorting order is kept so PlayEffectDamage can draw the landing effect at the
            // same order.
            currentSortingOrder = spriteRenderer.sortingOrder = sortingOrder;
            transform.localScale = scale;
            transform.position = from;
            // Stones are reused from the pool, so the previous throw's listeners are removed
            // before the base ones and this throw's callback are added; otherwise each landing
            // would also run every earlier callback.
            parabolicTo.onMoveFinished.RemoveAllListeners();
            AddBaseListeners();
            if (callback != null)
            {
                parabolicTo.onMoveFinished.AddListener(callback);
            }

            // The arc uses the mover's own configured time and gravity; only the target changes
            // per throw.
            parabolicTo.ParabolicTo(to, parabolicTo.time, parabolicTo.gravity);

            PlayAudioFalling();
        }


        private void Recycle()
        {
            stonePool.Throw(this);
        }



        private void PlayEffectDamage()
        {
            rendererEffect.sortingOrder = currentSortingOrder;
            effectDamage.transform.position = transform.position;
            effectDamage.Emit(emitNumber);
            AudioPlayer.GetInstance().PlayAudio(this, audioDamage);
        }

        private void PlayCameraShake()
        {
            cameraControler.PlayShake();
        }

        private void PlayAudioFalling()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioFalls[Random.Range(0, audioFalls.Length)], -1f, 0.5f);
        }
    }
}
