/*
 * Runs the cloth-making scene as one coroutine in which each step waits for the one before. First
 * come a voice line, a word, the cloth machine until the player finishes it, and another word.
 * Then the cloth pops out, the background switches, and the cloth shines and flies to the dog. The
 * dog's outfit is set from the colour chosen earlier, the dog says a line that differs for the
 * first outfit, and the next scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class MakeClothLogic : MonoBehaviour
    {
        public WordPanel wordPanelSingle, wordPanel;
        public WordPanel.Words wordZhi, wordsMaoYi;
        public ChangeDogCloth changeDogCloth;
        public ClothMachine clothMachine;
        public ClothComplete completedCloth;
        public DogWearCloth dog;
        public GameObject sceneA, sceneB;
        public AudioClip makeCloth, audioFirstWear, audioSecondWear;
        public string nextSceneName;

        /// <summary>
        /// Decided at Start from the saved cloth colour, before ChangeDogCloth overwrites it.
        /// </summary>
        private bool isFirstWear = true;
        IEnumerator Start()
        {
            // Must run before ChangeDogCloth, which stores the new colour and would make every
            // visit look like a repeat.
            CheckIfFirstWear();
            yield return new WaitForSeconds(1f);
            yield return _PlayVoice(makeCloth);
            yield return wordPanelSingle._Show(wordZhi);
            yield return clothMachine._Working();
            yield return wordPanel._Show(wordsMaoYi);
            yield return completedCloth._PopOut();
            // Switches backgrounds right after the pop-out, while the cloth still has to shine.
            ChangeScene();
            yield return completedCloth._ShineForAWhile();
            yield return completedCloth._MoveToDog();
            ChangeDogCloth();
            if (isFirstWear)
                yield return dog._Talk(audioFirstWear);
            else
                yield return dog._Talk(audioSecondWear);
             yield return new WaitForSeconds(1f);
            SceneManager.LoadScene(nextSceneName);
        }

        private void CheckIfFirstWear()
        {
            if (DogClothColor.GetInstance().ClothColor == DogClothColor.Color.None)
                isFirstWear = true;
            else
                isFirstWear = false;
        }
        private IEnumerator _PlayVoice(AudioClip audioClip)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioClip);
            yield return new WaitForSeconds(audioClip.length);
        }
        private void ChangeScene()
        {
            sceneA.SetActive(false);
            sceneB.SetActive(true);
        }

        private void ChangeDogCloth()
        {
            // A selection of None, or any other value not listed, leaves the outfit unchanged, but
            // that value is still stored below.
            switch (DogClothColor.GetInstance().SelectedColor)
            {
                case DogClothColor.Color.Black:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_Black);
                    break;
                case DogClothColor.Color.Blue:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_Blue);
                    break;
                case DogClothColor.Color.Gray:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_Gray);
                    break;
                case DogClothColor.Color.Red:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_Red);
                    break;
                case DogClothColor.Color.White:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_White);
                    break;
                case DogClothColor.Color.Yellow:
                    changeDogCloth.ChangeCloth(changeDogCloth.cloth_Yellow);
                    break;
            }
            // Storing the chosen colour here makes the next run count as a second wear.
            DogClothColor.GetInstance().ClothColor = DogClothColor.GetInstance().SelectedColor;
        }

    }
}
