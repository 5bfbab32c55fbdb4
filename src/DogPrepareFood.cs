/*
 * Dog that talks while food is prepared: _Talk plays a clip with the talk animation, waits for the
 * clip's length, then switches back to stand.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
namespace privetia
{
	public class DogPrepareFood : MonoBehaviour
	{
        const string normalAnimationName = "stand";
        const string talkAnimationName = "talk";

        public UnityArmatureComponent dragonbone;

        public IEnumerator _Talk(AudioClip audio)
        {
            dragonbone.animation.Play(talkAnimationName, -1);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(normalAnimationName, -1);
        }

    }
}
