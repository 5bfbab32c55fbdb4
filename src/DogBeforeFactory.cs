/*
 * A dog that plays a talking animation with a voice clip and then returns to standing. When the
 * scene starts it shows a click hint and speaks, and a click replays the clip unless it is already
 * talking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

namespace privetia
{
    public class DogBeforeFactory : MonoBehaviour
    {
        private const string normalAnimationName = "stand";
        private const string talkAnimationName = "talk2";
        public UnityArmatureComponent dragonbone;
        public Transform transformTip;
        public AudioClip audioGoToFactory;

        private bool isTalking = false;
        private IEnumerator currentTalkCoroutine;

        void OnMouseDown()
        {
            if (isTalking) return;
            StartCoroutine(_Talk(audioGoToFactory));
        }

        /// <summary>
        /// Stops this object's audio and any earlier talk so only one talk runs; the inner
        /// coroutine is kept so it can be stopped later.
        /// </summary>
        public IEnumerator _Talk(AudioClip audio)
        {
            AudioPlayer.GetInstance().StopAudio(this);
            if (currentTalkCoroutine != null)
            {
                StopCoroutine(currentTalkCoroutine);
            }
            currentTalkCoroutine = __Talk(audio);
            yield return currentTalkCoroutine;
        }
        private IEnumerator __Talk(AudioClip audio)
        {
            isTalking = true;
            dragonbone.animation.Play(talkAnimationName);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            // Waiting for the clip's length keeps the talk animation in step with the voice.
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName);
            isTalking = false;
        }
        IEnumerator Start()
        {
            TipHand.GetInstance().TipClick(transformTip.position, 3, -1, audioGoToFactory.length);
            yield return _Talk(audioGoToFactory);
        }
    }
}
