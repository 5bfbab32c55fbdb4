/*
 * Works like the kitchen dog, with its own talk animation and two lines, put-plants-in-bowl and
 * good-harvest. Callers choose the line by passing a clip to _Talk. There is no Start here, so
 * nothing plays until a caller starts _Talk.
 */
using DragonBones;
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class DogBeforePlants : MonoBehaviour
	{
		private const string normalAnimationName = "stand";
		private const string talkAnimationName = "talk";

		public UnityArmatureComponent dragonbone;
		public AudioClip audioPutPlantsInBowl;
		public AudioClip audioGoodHarvest;
        private AudioClip currentAudioTalked;
        private bool isTalking = false;

        private void OnMouseDown()
        {
            // Before any _Talk call there is no line to replay.
            if (isTalking || currentAudioTalked == null)
            {
                return;
            }
            StartCoroutine(_Talk(currentAudioTalked));
        }

        /// <summary>
        /// Public so HarvestLogic can yield on it and resume only once the clip's length has
        /// passed.
        /// </summary>
        public IEnumerator _Talk(AudioClip audio)
        {
            currentAudioTalked = audio;
            isTalking = true;
            dragonbone.animation.Play(talkAnimationName);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName);
            isTalking = false;
        }
	}
}
