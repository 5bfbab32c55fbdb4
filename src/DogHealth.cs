/*
 * Tracks the dog's hearts as a count of consumed ones and plays each heart's Animator, sound and
 * effect as it is lost or regained.
 */
using UnityEngine;

namespace privetia
{
    public class DogHealth : MonoBehaviour
    {
        public Animator[] animatorHearts;
        public AudioClip audioConsumeHeart;
        public AudioClip audioAddHeart;
        public ParticleSystem effectAddHeart;


        /// <summary>
        /// Counts consumed hearts from the front of animatorHearts, so 0 means none lost.
        /// </summary>
        int heartIndex;

        public bool IsFullHealth => heartIndex == 0;

        private int consumeTriggerHash = Animator.StringToHash("Consume");
        private int addTriggerHash = Animator.StringToHash("Add");

        public bool ConsumeHeart()
        {
            // Returns false once every heart is consumed; with 3 hearts the fourth call fails and
            // plays nothing.
            if (heartIndex < animatorHearts.Length)
            {
                animatorHearts[heartIndex].SetTrigger(consumeTriggerHash);
                heartIndex++;
                PlayAudioConsumeHeart();
                return true;
            }
            return false;
        }

        public bool AddHeart()
        {
            if (heartIndex > 0)
            {
                // The most recently consumed heart comes back first: after two losses the index
                // drops from 2 to 1 and heart 1 plays Add.
                heartIndex--;
                animatorHearts[heartIndex].SetTrigger(addTriggerHash);
                PlayAddHeartEffect();
                PlayAudioAddHeart();
                return true;
            }
            return false;
        }

        public void ResetHealth()
        {
            heartIndex = 0;
            for (int i = 0; i < animatorHearts.Length; i++)
            {
                animatorHearts[i].SetTrigger(addTriggerHash);
            }
        }

        public void PlayAddHeartEffect()
        {
            effectAddHeart.Play();
        }

        public void PlayAudioConsumeHeart()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioConsumeHeart);
        }

        public void PlayAudioAddHeart()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAddHeart);
        }

    }
}
