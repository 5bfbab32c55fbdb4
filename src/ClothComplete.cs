/*
 * Animates the finished garment in two stages. _PopOut hides the machine's cloth, places this
 * object at half scale on transformStart, plays the appear effect and sound, then moves it to
 * middlePosition while it grows to full size. _MoveToDog later arcs it to transformTarget while it
 * shrinks, hides it and plays the set sound. ClothMachine supplies the sprite through SetCloth
 * when its mask completes.
 */
namespace privetia
{
    using System.Collections;
    using UnityEngine;

    public class ClothComplete : MonoBehaviour
    {
        public SpriteRenderer spCloth;
        public ClothMachine clothMachine;
        public IParabolicTo parabolicTo;
        public IMoveTo moveTo;
        public IScaleTo scaleTo;

        public Vector2 middlePosition;
        public Transform transformStart;
        public Transform transformTarget;

        public ParticleSystem particleAppear;

        public AudioClip audioAppear;
        public AudioClip audioSet;

        public void SetCloth(Sprite spriteCloth)
        {
            spCloth.sprite = spriteCloth;
        }

        public IEnumerator _PopOut()
        {
            clothMachine.cloth.SetActive(false);

            transform.position = transformStart.position;
            transform.localScale = new Vector2(0.5f, 0.5f);
            gameObject.SetActive(true);

            // 播放衣服出现特效
            PlayEffectAppear();
            PlayAudioAppear();

            moveTo.MoveTo(middlePosition, moveTo.time, IMoveTo.Mode.World);
            // Scaling takes half the move time, so full size is reached midway; the loop below
            // waits only on the move.
            scaleTo.ScaleTo(Vector2.one, moveTo.time/2);
            while (moveTo.IsMoving) yield return null;
        }

        private void PlayEffectAppear()
        {
            particleAppear.Play();
        }

        private void PlayAudioAppear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }
        
        public IEnumerator _MoveToDog()
        {
            parabolicTo.ParabolicTo(transformTarget.position, parabolicTo.time, parabolicTo.gravity);
            scaleTo.ScaleTo(new Vector2(0.5f, 0.5f), parabolicTo.time);
            while (parabolicTo.IsMoving) yield return null;
            // Hidden only once the arc has finished; the set sound plays after hiding.
            gameObject.SetActive(false);

            AudioPlayer.GetInstance().PlayAudio(this, audioSet);
        }

        public IEnumerator _ShineForAWhile()
        {
            yield return new WaitForSeconds(1.5f);
        }
    }
}
