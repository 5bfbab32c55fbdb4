/*
 * Switches between a normal and a boss background track. The boss track pauses the normal one, the
 * normal track stops the boss one, and Stop halts both.
 */
using UnityEngine;

namespace privetia
{
    public class MusicControler : MonoBehaviour
    {
        public BackgroundMusic musicNormal;
        public BackgroundMusic musicBoss;

        private void Start()
        {
            BGM.Stop();
        }

        public void PlayNormal()
        {
            musicNormal.Play();
            musicBoss.Stop();
        }

        public void PlayBoss()
        {
            musicNormal.Pause();
            musicBoss.Play();
        }

        public void Stop()
        {
            musicNormal.Stop();
            musicBoss.Stop();
        }
    }
}
