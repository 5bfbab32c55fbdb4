/*
 * Plays a pop-up sound four times when the scene starts, and loads the chosen scene by name from
 * OnModSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class ModSelect : MonoBehaviour
    {
        public AudioClip audioPopUp;

        private void Start()
        {
            float duration = 0.3f;
            float volume = 0.5f;
            // The four calls differ only in the value 0, 0.3, 0.6 and 0.9 (index times duration),
            // each at volume 0.5.
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp, -1,  0 * duration, volume);
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp, -1, 1 * duration, volume);
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp, -1, 2 * duration, volume);
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp, -1, 3 * duration, volume);
        }

        public void OnModSelect(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
