/*
 * Dog shown before the zoo. On start it plays its go-to-zoo line with the talk animation, then
 * points a tap hint at transformTip. Tapping the dog replays the last clip, unless it is already
 * talking.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

namespace privetia
{
	public class DogBeforeZoo : MonoBehaviour
	{
        const string normalAnimationName = "stand";
        const string talkAnimationName = "talk2";

        public UnityArmatureComponent dragonbone;

        public Transform transformTip;

        public AudioClip audioGoToZoo;

        /// <summary>
        /// The last clip passed to _Talk. It is null until the first talk, which blocks replays.
        /// </summary>
        private AudioClip currentAudioTalked;

        private bool isTalking = false;

        IEnumerator Start()
		{
            yield return _Talk(audioGoToZoo);
            TipHand.GetInstance().TipClick(transformTip.position);


        }

        private void OnMouseDown()
        {
            if (isTalking || currentAudioTalked == null) return;
            StartCoroutine(_Talk(currentAudioTalked));
        }

        public IEnumerator _Talk(AudioClip audio)
        {
            currentAudioTalked = audio;
            isTalking = true;
            dragonbone.animation.Play(talkAnimationName, -1);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            // Holds the talk animation for exactly the clip's length before switching back to
            // stand.
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName, -1);
            isTalking = false;
        }
    }
}
