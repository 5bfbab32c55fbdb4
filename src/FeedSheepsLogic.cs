/*
 * Runs the scene's flow as one coroutine: it plays the intro clip and waits its full length, then
 * waits until the bag is full, pauses one second and loads nextSceneName. Nothing else in the file
 * acts on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class FeedSheepsLogic : MonoBehaviour
    {
        public Bag bag;
        public AudioClip audioIntro;
        public string nextSceneName;

        /// <summary>
        /// Unity runs a Start that returns IEnumerator as a coroutine, so each step below finishes
        /// before the next begins.
        /// </summary>
        IEnumerator Start()
        {
            yield return _PlayAudio(audioIntro);
            yield return _WaitForGetWools();
            yield return new WaitForSeconds(1);
            SceneManager.LoadScene(nextSceneName);
        }

        IEnumerator _WaitForGetWools()
        {
            // Polled once per frame; if the bag never fills, the scene never advances.
            while (bag.IsFull == false)
                yield return null;
        }

        IEnumerator _PlayAudio(AudioClip audio)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audio,-1);
            // Waits the clip's length, so the narration ends before the bag is polled.
            yield return new WaitForSeconds(audio.length);
        }
    }
}
