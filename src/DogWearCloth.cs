/*
 * Plays the dog's talk animation for exactly the length of a voice clip, then returns it to
 * standing. Callers wait on the coroutine to know when it has finished speaking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

namespace privetia
{
    public class DogWearCloth : MonoBehaviour
    {
        private const string talkAnimationName = "talk";
        private const string normalAnimationName = "stand";
        public UnityArmatureComponent dragonbone;
        public IEnumerator _Talk(AudioClip audio)
        {
            dragonbone.animation.Play(talkAnimationName);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName);
        }
    }

}
