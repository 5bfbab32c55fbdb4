using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Before the zoo: the dog says where they go, then a tap on the door goes on to AnimalFood.</summary>
    public static class BeforeZooScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            Door door = Door("zoo-door", 4f, 0f, 3f, 4f, "AnimalFood");

            DogBeforeZoo dog = Add<DogBeforeZoo>(Dog("Dog", -4f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.transformTip = door.transform;
            dog.audioGoToZoo = Clip("dog-go-to-zoo", 3f);

            Finish();
        }
    }
}
