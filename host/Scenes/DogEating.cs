/*
 * Builds the dog-eating scene in code: the dog with a fork parented to it, a pumpkin sprite that
 * follows the fork, and a DogEating script wired with the dog's armature, a word card, two clips
 * and Menu as the next scene.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>The dog eats the pumpkin: the word card, two lines and two bites, then Menu.</summary>
    public static class DogEatingScene
    {
        public static void Build()
        {
            Camera();
            BackButton();

            GameObject dogObject = Dog("Dog", 0f, -1f, "talk_eat", 1f, "eating", 1.5f);
            GameObject fork = Obj("Fork", 1f, 0f, dogObject);
            GameObject pumpkin = Obj("PumpkinInFork", 1f, 0f);
            SpriteOn(pumpkin, "pumpkin-in-fork");
            // The pumpkin is not parented to the dog; FollowTransform, with the fork as its
            // target, keeps it on the fork instead.
            FollowTransform follow = Add<FollowTransform>(pumpkin);
            follow.transformTarget = fork.transform;

            DogEating dog = Add<DogEating>(dogObject);
            dog.dragonbone = dogObject.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.wordPanel = WordPanel();
            dog.pumpkinInFork = follow;
            dog.wordsChiFan = Words("吃", "饭");
            dog.audioBeginEat = Clip("dog-begin-eat", 2f);
            dog.audioPumpkinGood = Clip("dog-pumpkin-good", 2f);
            dog.nextSceneName = "Menu";

            Finish();
        }
    }
}
