/*
 * Makes the dog speak a clip: talk plays for the clip's length, then stand returns, and isTalking
 * blocks clicks meanwhile. Start shows a click hint and, once per run, talks by itself.
 */
using UnityEngine;
using System.Collections;
namespace privetia
{
    public class DogBeforeSheeps : MonoBehaviour
    {
        private const string normalAnimationName = "stand";
        private const string talkAnimationName = "talk2";

        public DragonBones.UnityArmatureComponent dragonbone;
        public Transform transformTip;
        public AudioClip audioGoToSheep;
        /// <summary>
        /// Static, so every instance shares it and it keeps its value across scene loads. Only the
        /// first Start to see it false talks.
        /// </summary>
        private static bool isTalked = false;

        private bool isTalking = false;
        private IEnumerator currentTalkCoroutine;

        private void OnMouseDown()
        {
            if (isTalking)
                return;
            StartCoroutine(_Talk(audioGoToSheep));
        }

        public IEnumerator _Talk(AudioClip audio)
        {
            AudioPlayer.GetInstance().StopAudio(this);
            // A new talk replaces the running one instead of overlapping it. ClosedFactoryDoor
            // calls _Talk directly, which skips the isTalking check in OnMouseDown.
            if (currentTalkCoroutine != null)
                StopCoroutine(currentTalkCoroutine);
            currentTalkCoroutine = __Talk(audio);
            yield return currentTalkCoroutine;
        }

        private IEnumerator __Talk(AudioClip audio)
        {
            isTalking = true;
            dragonbone.animation.Play(talkAnimationName, -1);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName, -1);
            isTalking = false;
        }

        private IEnumerator Start()
        {
            TipHand.GetInstance().TipClick(transformTip.position, 3f, -1, audioGoToSheep.length, 2f);
            if (!isTalked)
            {
                isTalked = true;
                yield return _Talk(audioGoToSheep);
            }
        }
    }
}
