/*
 * Runs the colour scene: intro voice, the box appears, the bottles are brought out one by one, and
 * the box leaves. The colour machine then works while the selection prompt plays alongside.
 * Bottles call OnColorBottleSeted when dropped on the machine, and the first drop reveals the
 * next-scene button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class MakeColorLogic : MonoBehaviour
    {
        public ColorBox colorBox;
        public ColorMachine colorMachine;
        public Button buttonNextScene;
        public AudioClip audioIntro;
        public AudioClip audioSelectColor;
        public string nextSceneName;

        IEnumerator Start()
        {
            yield return _PlayVoice(audioIntro);
            yield return colorBox._Appear();
            yield return new WaitForSeconds(1.2f);
            yield return colorBox._GetAllBottles();
            yield return colorBox._Disappear();
            // Started rather than awaited, so the prompt plays while the machine begins.
            StartCoroutine(_PlayVoice(audioSelectColor));
            yield return colorMachine._Work();
        }

        private IEnumerator _PlayVoice(AudioClip audioClip)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioClip);
            yield return new WaitForSeconds(audioClip.length);
        }
        public void OnColorBottleSeted()
        {
            if (!buttonNextScene.gameObject.activeInHierarchy)
            {
                buttonNextScene.gameObject.SetActive(true);
            }
        }
        public void LoadNextScene()
        {
            SceneManager.LoadScene(nextSceneName);
        }


    }
}
