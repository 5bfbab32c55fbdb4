/*
 * Makes the dog speak a go-to-shower clip when the scene starts, then show a click hint at
 * transformTip. Clicking the dog replays the last clip it spoke, but only when it isn't already
 * talking; _Talk holds the talk animation for the clip's length.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

namespace privetia {

	public class DogBeforeShower : MonoBehaviour {

		private const string normalAnimationName = "stand";
		private const string talkAnimationName = "talk";

		public UnityArmatureComponent dragonbone;

		public Transform transformTip;
		public AudioClip audioGoToShower;

		private AudioClip currentAudioTalked;
		private bool isTalking;

		// Use this for initialization
		IEnumerator Start () {
			yield return _Talk(audioGoToShower);
			TipHand.GetInstance().TipClick(transformTip.position, -1, -1, 0, 0);
		}

		private void OnMouseDown() {
			if(isTalking || currentAudioTalked == null) {
				return;
			}
			StartCoroutine(_Talk(currentAudioTalked));
		}

		public IEnumerator _Talk(AudioClip audio) {
			currentAudioTalked = audio;
			isTalking = true;
			dragonbone.animation.Play(talkAnimationName, -1);
			AudioPlayer.GetInstance().PlayAudio(this, audio, -1, 0, 1);
			yield return new WaitForSeconds(audio.length);
			dragonbone.animation.Play(normalAnimationName, -1);
			isTalking = false;
		}
	}

}
