/*
 * Runs the wash scene: plays the intro and shows a sliding hint between two transforms. It then
 * waits for the wash machine to finish with every wool and starts the shaded transition to the
 * next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
    public class WashWoolLogic : MonoBehaviour
    {
        public ShadChangeScene shadChangeScene;
        public WashMachine washMachine;
        public string nextSceneName;
        public Transform transformTipStart, transformTipEnd;
        public AudioClip audioIntro;

        IEnumerator Start()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioIntro);
            TipHand.GetInstance().TipSlideLine(transformTipStart.position, transformTipEnd.position, 1f, 3, 2f);
            yield return washMachine._Working();
            shadChangeScene.ChangeScene(nextSceneName);
        }
    }

}
