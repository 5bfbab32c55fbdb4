using UnityEngine;

namespace privetia
{
    /// <summary>
    /// One looping music track. Play after Pause goes on from where the track was paused; Play
    /// after Stop starts it from the beginning.
    /// </summary>
    public class BackgroundMusic : MonoBehaviour
    {
        public AudioSource audioSource;

        private bool isPaused;

        public void Play()
        {
            if (isPaused)
            {
                audioSource.UnPause();
            }
            else
            {
                audioSource.Play();
            }
            isPaused = false;
        }

        public void Pause()
        {
            audioSource.Pause();
            isPaused = true;
        }

        public void Stop()
        {
            audioSource.Stop();
            isPaused = false;
        }
    }
}
