/*
 * Dog behind the cart, drawn by one of two DragonBones armatures, side or half-side, with only one
 * active at a time. The talk coroutines pick an armature, stop the previous talk and its audio,
 * then play the clip with the talk animation for the clip's length before returning to the normal
 * pose. Stand, Walk and Boring act on whichever armature was last shown.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

namespace privetia
{
    public class DogPushCart : MonoBehaviour
    {
        const string talkAnimationName = "talk";
        const string talkHappyAnimationName = "talk_happy";
        const string walkAnimationName = "walk_tui";
        const string standAnimationName = "stand";
        const string boringAnimationName = "boring";

        public UnityArmatureComponent dragonboneSide;
        public UnityArmatureComponent dragonboneHalfSide;
 
        private string normalAnimationName = standAnimationName;

        /// <summary>
        /// Points at the active armature. ShowDrargonboneSide sets it, and Awake calls that method
        /// so this field is set from the start.
        /// </summary>
        private UnityArmatureComponent currentDragonbone;

        /// <summary>
        /// The talk in progress, kept so a new talk can stop it before the new clip begins.
        /// </summary>
        private IEnumerator currentTalkCoroutine;

        private void Awake()
        {
            ShowDrargonboneSide(true);
        }

        public IEnumerator _TalkSide(AudioClip audio)
        {
            ShowDrargonboneSide(true);

            if (currentTalkCoroutine != null)
            {
                StopCoroutine(currentTalkCoroutine);
            }

            currentTalkCoroutine = __Talk(audio);

            // Silences anything this dog is still playing before the new clip starts.
            AudioPlayer.GetInstance().StopAudio(this);

            yield return currentTalkCoroutine;
        }

        public IEnumerator _TalkHalfSide(AudioClip audio)
        {
            ShowDrargonboneSide(false);

            if (currentTalkCoroutine != null)
            {
                StopCoroutine(currentTalkCoroutine);
            }

            currentTalkCoroutine = __Talk(audio);

            AudioPlayer.GetInstance().StopAudio(this);

            yield return currentTalkCoroutine;
        }

        void ShowDrargonboneSide(bool value)
        {
            dragonboneSide.gameObject.SetActive(value);
            dragonboneHalfSide.gameObject.SetActive(!value);
            currentDragonbone = value ? dragonboneSide : dragonboneHalfSide;
        }

        IEnumerator __Talk(AudioClip audio)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return _PlayAnimation(talkAnimationName, audio.length);
        }

        /// <summary>
        /// Plays the named animation, then after time seconds switches to normalAnimationName.
        /// </summary>
        IEnumerator _PlayAnimation(string animaionName, float time)
        {
            currentDragonbone.animation.Play(animaionName);
            yield return new WaitForSeconds(time);
            currentDragonbone.animation.Play(normalAnimationName);
        }

        public void Stand()
        {
            currentDragonbone.animation.Play(standAnimationName);
        }

        public void Walk()
        {
            currentDragonbone.animation.Play(walkAnimationName);
        }

        public void Boring()
        {
            currentDragonbone.animation.Play(boringAnimationName);
        }
    }
}
