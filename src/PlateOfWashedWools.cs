/*
 * Reveals preset wool objects one per call, in array order, each with a sound. Calls beyond the
 * array's length do nothing.
 */
using UnityEngine;

namespace privetia
{
    public class PlateOfWashedWools : MonoBehaviour
    {
        public GameObject[] wools;
        public AudioClip audioPopOut;

        /// <summary>
        /// Index of the next wool to reveal.
        /// </summary>
        private int woolIndex;
 
        public void AddOneCleanWool()
        {
            if (woolIndex < wools.Length)
            {
                wools[woolIndex++].SetActive(true);
                PlayAudioPopOut();
            }
        }
        private void PlayAudioPopOut()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopOut);
        }
    }

}
