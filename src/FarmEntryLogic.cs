/*
 * Scripts the farm entrance. After a one-second pause the dog plays its talk animation with the
 * welcome clip. A tip hand then pulses over the farm until the farm is clicked, and the next scene
 * loads. FarmEntryLogic keeps this order by yielding the other two components' coroutines in turn.
 */
using System.Collections;
using UnityEngine;
using DragonBones;
using UnityEngine.SceneManagement;

namespace privetia
{

    /// <summary>
    /// 农场入口处狗狗讲话动画
    /// </summary>
    public class DogBeforeLand : MonoBehaviour
    {
        private const string normalAnimationName = "stand";
        private const string talkAnimationName = "talk2";

        public UnityArmatureComponent dragonbone;
        public AudioClip welcomeAudio;
        public AudioClip interactAudio;

        private bool interactable;
        private bool isActing;

        private void OnMouseDown()
        {
            // The dog ignores clicks until its welcome has finished, and also while it is talking.
            if (!interactable || isActing) return;
            StartCoroutine(_Talk(interactAudio));
        }

        private IEnumerator _Talk(AudioClip audio)
        {
            isActing = true;
            dragonbone.animation.Play(talkAnimationName);
            AudioPlayer.GetInstance().PlayAudio(this, audio, -1, 0, 1);
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName);
            isActing = false;
        }

        /// <summary>
        /// 欢迎词
        /// </summary>
        public IEnumerator _Welcome()
        {
            // Runs _Talk as a nested coroutine, so isActing blocks clicks during the welcome, and
            // interactable turns on only after the clip ends.
            yield return _Talk(welcomeAudio);
            interactable = true;
        }
    }

    /// <summary>
    /// 农场
    /// </summary>
    public class Farm : MonoBehaviour
    {
        private bool isClicked = false;

        private void OnMouseDown()
        {
            isClicked = true;
        }

        public IEnumerator _WaitForClick()
        {
            // Cleared first so that clicks made before the wait began do not end it at once.
            isClicked = false;
            // By TipHand.TipClick's parameters, this is a 4-second click animation, repeated
            // without limit, with 1 second between repeats, until the Stop call below.
            TipHand.GetInstance().TipClick(transform.position, 4, -1, 0, 1);
            while (!isClicked)
            {
                yield return null;
            }
            TipHand.GetInstance().Stop();
        }
    }

    public class FarmEntryLogic : MonoBehaviour
    {
        public DogBeforeLand dog;
        public Farm farm;
        public string nextSceneName;

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(1f);
            yield return dog._Welcome();
            yield return farm._WaitForClick();
            SceneManager.LoadScene(nextSceneName);
        }
    }
}
