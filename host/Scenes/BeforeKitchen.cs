using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Before the kitchen: the dog says where to go, the hint hand clicks the door, a tap on it goes on to Kitchen.</summary>
    public static class BeforeKitchenScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            Door door = Door("kitchen-door", 4f, 0f, 2f, 4f, "Kitchen");

            DogBeforeKitchen dog = Add<DogBeforeKitchen>(Dog("Dog", -4f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.transformTip = door.transform;
            dog.audioGoToKitchen = Clip("dog-go-to-kitchen", 3f);

            Finish();
        }
    }
}
