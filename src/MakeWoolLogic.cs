/*
 * Runs the wool scene: plays the intro and shows a sliding hint between two points. It then waits
 * for the wool machine and for the wool bunch to be collected, and finally starts the shaded
 * transition to the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class MakeWoolLogic : MonoBehaviour
    {

        public ShadChangeScene shadChangeScene;
        public WoolMachine woolMachine;
        public BunchOfWools bunchOfWools;
        public string nextSceneName;
        public AudioClip audioIntro;
        public Transform transformTipStart;
        public Transform transformTipEnd;

        IEnumerator Start()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioIntro);
            TipHand.GetInstance().TipSlideLine(transformTipStart.position, transformTipEnd.position, 1f, 3, 2f);
            yield return woolMachine._Working();
            yield return bunchOfWools._WaitForGet();
            shadChangeScene.ChangeScene(nextSceneName);
        }
    }

}
