/*
 * Toggles a pop-up panel whose open state lives only in the animator's Pop boolean, so IsPoped and
 * Switch always read the same value.
 */
using UnityEngine;

namespace privetia {
	public class AnimalShowerUI : MonoBehaviour {
		public Animator animator;

		public AudioClip audioPopUp;
		public AudioClip audioPopBack;

		private int popBoolHash = Animator.StringToHash("Pop");

		public bool IsPoped {
			get { 
				return animator.GetBool(popBoolHash); 
			}
		}

		public void Switch() {
			bool popped = animator.GetBool(popBoolHash);
			animator.SetBool(popBoolHash, !popped);
		}

		private void PlayAudioEffectPopUp() {
			AudioPlayer.GetInstance().PlayAudio(this, audioPopUp, -1, 0, 1);
		}

		private void PlayAudioEffectPopBack() {
			AudioPlayer.GetInstance().PlayAudio(this, audioPopBack, -1, 0, 1);
		}
	}

}
