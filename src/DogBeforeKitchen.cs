/*
 * Drives a talking dog with DragonBones animations. On start it says the go-to-kitchen line and
 * then shows the tip hand at transformTip. Clicking the dog replays the last clip it spoke. _Talk
 * switches to the talk animation for the clip's length and then back to standing, and isTalking
 * blocks a replay while a line is still playing.
 */
using System.Collections;
using DragonBones;
using UnityEngine;

namespace privetia
{
	public class DogBeforeKitchen : MonoBehaviour
	{
		private const string normalAnimationName = "stand";
		private const string talkAnimationName = "talk2";

		public UnityArmatureComponent dragonbone;
		public Transform transformTip;
		public AudioClip audioGoToKitchen;
        private AudioClip currentAudioTalked;
        private bool isTalking = false;

        private void OnMouseDown()
        {
            // Before Start's _Talk sets it there is no line to replay.
            if (isTalking || currentAudioTalked == null)
            {
                return;
            }
            StartCoroutine(_Talk(currentAudioTalked));
        }

        public IEnumerator _Talk(AudioClip audio)
        {
            currentAudioTalked = audio;
            isTalking = true;
            dragonbone.animation.Play(talkAnimationName);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            // The audio clip must not be null, and the wait lasts exactly audio.length seconds.
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName);
            isTalking = false;
        }

		private IEnumerator Start()
		{
			yield return _Talk(audioGoToKitchen);
			TipHand.GetInstance().TipClick(transformTip.position);
		}
	}
}
