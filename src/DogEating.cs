/*
 * Plays a scripted eating scene on a DragonBones armature. Start, which Unity runs as a coroutine,
 * shows a word panel, then talks, eats, talks and eats again, and finally loads nextSceneName.
 * Each step is awaited, so no two steps overlap. The only state the helpers toggle is whether the
 * pumpkin on the fork is visible.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace privetia
{
    public class DogEating : MonoBehaviour
    {
        public const string idleAnimation = "";
        public const string talkAnimation = "talk_eat";
        public const string eatAnimation = "eating";

        public UnityArmatureComponent dragonbone;
        public WordPanel wordPanel;
        public FollowTransform pumpkinInFork;
        public WordPanel.Words wordsChiFan;
        public AudioClip audioBeginEat;
        public AudioClip audioPumpkinGood;
        public string nextSceneName;
        private IEnumerator Start()
        {
            // A play count of 1 plays the talk animation once while the word panel is shown.
            dragonbone.animation.Play(talkAnimation, 1);
            SetPumpkinVisible(false);
            yield return wordPanel._Show(wordsChiFan);
            yield return _Talk(audioBeginEat);
            yield return _Eat();
            yield return _Talk(audioPumpkinGood);
            yield return _Eat();
            SceneManager.LoadScene(nextSceneName);

        }
        IEnumerator _Talk(AudioClip audio)
        {
            SetPumpkinVisible(false);
            dragonbone.animation.Play(talkAnimation);
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            // Waiting for the clip's length keeps the talk animation running exactly as long as
            // the voice line.
            yield return new WaitForSeconds(audio.length);
            dragonbone.animation.Play(idleAnimation);
        }
        IEnumerator _Eat()
        {
            dragonbone.animation.Play(eatAnimation, 1);
            // The pumpkin appears 0.2 s into the eat animation and hides 0.5 s later, at 0.7 s.
            yield return new WaitForSeconds(0.2f);
            SetPumpkinVisible(true);
            yield return new WaitForSeconds(0.5f);
            SetPumpkinVisible(false);
            // Then waits for the eat animation, played once, to end before returning.
            while (dragonbone.animation.isPlaying)
            {
                yield return null;
            }
            dragonbone.animation.Play(idleAnimation);
        }
        void SetPumpkinVisible(bool value)
        {
            pumpkinInFork.gameObject.SetActive(value);
        }
    }

}
