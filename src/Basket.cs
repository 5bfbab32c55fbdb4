/*
 * Marks a basket as filled: BeFull sets the animator's Full flag and plays the basket's word clip
 * through the shared AudioPlayer.
 */
using UnityEngine;

namespace privetia
{
	public class Basket : MonoBehaviour
	{
		public Animator animator;
        public AudioClip audioWord;

        private int boolHash = Animator.StringToHash("Full");

		public void BeFull()
		{
			animator.SetBool(boolHash, true);
            PlayAudioWord();
        }

        private void PlayAudioWord()
		{
            AudioPlayer.GetInstance().PlayAudio(this, audioWord);
        }
	}

}
