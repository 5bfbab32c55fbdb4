/*
 * Builds the farm-gate scene: a DogBeforeLand script on a generated dog with two clips, a farm
 * sprite with a collider, and a FarmEntryLogic that holds both and names Planting as the next
 * scene.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>The farm gate: the dog's welcome, then a tap on the farm goes on to Planting.</summary>
    public static class FarmEntryScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            DogBeforeLand dog = Add<DogBeforeLand>(Dog("Dog", -5f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.welcomeAudio = Clip("dog-welcome", 3f);
            dog.interactAudio = Clip("dog-farm", 2f);

            GameObject farmObject = Obj("Farm", 3f, 1f);
            SpriteOn(farmObject, "farm");
            // The farm is given a 6 by 4 unit box here.
            Box(farmObject, 6f, 4f);
            Farm farm = Add<Farm>(farmObject);

            FarmEntryLogic logic = Add<FarmEntryLogic>(Obj("FarmEntryLogic"));
            logic.dog = dog;
            logic.farm = farm;
            logic.nextSceneName = "Planting";

            Finish();
        }
    }
}
