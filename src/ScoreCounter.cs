/*
 * Keeps the running score and batches its on-screen feedback per frame. Add raises both the total
 * and a per-frame sum. LateUpdate, running after the frame's adds, shows that sum and the new
 * total, triggers the add animations, and picks feedback by the sum's size. The per-frame sum is
 * then cleared. ResetScore zeroes only the total, so adds already made in the same frame still
 * appear.
 */
using UnityEngine;
using UnityEngine.UI;

namespace privetia
{
    public class ScoreCounter : MonoBehaviour
    {
        public Animator animatorMeat;
        public Animator animatorScoreAdd;
        public Text textNumber;
        public Text textAdded;
        public ParticleSystem effectScoreAdd;

        public AudioClip audioAdd;
        public AudioClip audioAddMore;

        int totalScore;

        /// <summary>
        /// Time of the last small-add sound. It starts at 0, and with the 0.1 second cooldown,
        /// bursts of small adds closer together than that play one sound.
        /// </summary>
        float currentPlayAudioTime;
        float audioPlayCooldown = 0.1f;
        int currentFrameAdded;

        /// <summary>
        /// Hashed once here, so SetTrigger does not look the name up on each add.
        /// </summary>
        int addTriggerHash = Animator.StringToHash("Add");

        public void Add(int score)
        {
            totalScore += score;

            currentFrameAdded += score;
        }

        public int GetScore()
        {
            return totalScore;
        }

        public void ResetScore()
        {
            totalScore = 0;
            RefreshTextScore();
        }

        void RefreshTextScore()
        {
            textNumber.text = totalScore.ToString();
        }

        void SetAddedScore(int scoreAdded)
        {
            textAdded.text = scoreAdded.ToString();
        }

        void PlayScoreAddAnimation()
        {
            //play animation
            animatorMeat.SetTrigger(addTriggerHash);
            animatorScoreAdd.SetTrigger(addTriggerHash);
        }

        void PlayScoreAddAudio()
        {
            //play sound
            if (Time.time - currentPlayAudioTime > audioPlayCooldown)
            {
                AudioPlayer.GetInstance().PlayAudio(this, audioAdd, -1, 0, 0.5f);
                currentPlayAudioTime = Time.time;
            }
        }

        void PlayScoreAddMoreAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAddMore);
        }

        void PlayScoreAddEffect()
        {
            effectScoreAdd.Emit(10);
        }

        private void LateUpdate()
        {
            // Only a positive sum triggers feedback. A zero or negative sum is left in place and
            // carries into the next frame.
            if(currentFrameAdded > 0)
            {
                SetAddedScore(currentFrameAdded);
                RefreshTextScore();

                PlayScoreAddAnimation();

                // Example: three adds of 1 in one frame total 3 and play the rate-limited sound. A
                // total of 5 or more plays the larger sound and emits 10 particles instead.
                if (currentFrameAdded < 5)
                {
                    PlayScoreAddAudio();
                }
                else
                {
                    PlayScoreAddMoreAudio();
                    PlayScoreAddEffect();
                }
                currentFrameAdded = 0;
            }
        }
    }
}
