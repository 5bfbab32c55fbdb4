/*
 * Plays an end-of-round results screen by filling in four score texts one after another. Show
 * resets every text to "0", activates the object and starts one coroutine that runs the steps in
 * sequence. The previous best score is written at once. Meat, damage and total then count up from
 * zero, each with a sound that plays during the count and stops afterwards. Finally a strictly
 * higher total triggers the new-record animation, sound and voice, and any other total plays the
 * low-score voice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace privetia
{
    public class ResultPrinter : MonoBehaviour
    {
        public Animator historyAnimator;
        public Text textHistoryScore, textMeatCount, textDamageCount, textTotalScore;

        public float numberIncreaseAnimationTime;
        public AudioClip audioNumberIncrease, audioNumberDecrease;
        public AudioClip audioHigherScore;
        public AudioClip voiceHighScore, voiceLowScore;

        /// <summary>
        /// Hashed once so each trigger call skips string hashing.
        /// </summary>
        int newHistoryTriggerHash = Animator.StringToHash("NewHistory");

        /// <summary>
        /// The object is activated before StartCoroutine because Unity cannot start a coroutine on
        /// an inactive GameObject.
        /// </summary>
        public void Show(int historyScore, int meat, int damage, int total)
        {
            Clear();
            gameObject.SetActive(true);

            StartCoroutine(_Show(historyScore, meat, damage, total));
        }

        void Clear()
        {
            textHistoryScore.text = "0";
            textMeatCount.text = "0";
            textDamageCount.text = "0";
            textTotalScore.text = "0";
        }

        /// <summary>
        /// Deactivating the GameObject also stops any running _Show coroutine partway through.
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        IEnumerator _Show(int historyScore, int meat, int damage, int total)
        {
            yield return _ShowHistoryScore(historyScore);
            yield return _ShowMeatCount(meat);
            yield return _ShowDamageCount(damage);
            yield return _ShowTotalScore(total);

            // Strictly greater, so a total equal to the old best (for example 120 vs 120) takes
            // the low-score branch.
            if (total > historyScore)
            {
                PlayNewHistoryAnimation();
                yield return _RefreshHistoryScore(total);
                PlayHighScoreVoice();
            }
            else
            {
                PlayLowScoreVoice();
            }
        }

        void PlayHighScoreVoice()
        {
            AudioPlayer.GetInstance().PlayAudio(this, voiceHighScore);
        }

        void PlayLowScoreVoice()
        {
            AudioPlayer.GetInstance().PlayAudio(this, voiceLowScore);
        }

        IEnumerator _ShowMeatCount(int count)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioNumberIncrease, 100f);

            // A zero or negative count skips the counting, leaves the "0" from Clear and pauses
            // 0.5 s so the sequence keeps its rhythm.
            if (count <= 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return _NumberIncrease(textMeatCount, count);
            }

            AudioPlayer.GetInstance().StopAudio(this);
        }

        IEnumerator _ShowDamageCount(int count)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioNumberDecrease, 100f);

            if (count <= 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return _NumberIncrease(textDamageCount, count);
            }
            AudioPlayer.GetInstance().StopAudio(this);
        }

        IEnumerator _ShowTotalScore(int score)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioNumberIncrease, 100f);

            if (score <= 0)
            {
                yield return new WaitForSeconds(0.5f);
            }
            else
            {
                yield return _NumberIncrease(textTotalScore, score);
            }
            AudioPlayer.GetInstance().StopAudio(this);
        }

        IEnumerator _ShowHistoryScore(int score)
        {
            textHistoryScore.text = score.ToString();
            // Yields one frame so the history score shows before counting starts.
            yield return null;
        }

        IEnumerator _RefreshHistoryScore(int score)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioHigherScore);
            textHistoryScore.text = score.ToString();
            yield return null;
        }

        IEnumerator _NumberIncrease(Text text, int number)
        {
            float timer = 0;
            // If numberIncreaseAnimationTime is zero or less, the loop never runs and the text
            // stays "0".
            while (timer < numberIncreaseAnimationTime)
            {
                timer += Time.deltaTime;
                // Lerp clamps t to 1, so the final frame shows the exact number even when timer
                // overshoots. With number 50 and time 1, timer 0.5 shows 25, and the int cast
                // truncates fractions.
                text.text = ((int)Mathf.Lerp(0, number, timer / numberIncreaseAnimationTime)).ToString();
                yield return null;
            }
        }

        void PlayNewHistoryAnimation()
        {
            historyAnimator.SetTrigger(newHistoryTriggerHash);
        }
    }
}
