using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Before the shower: the dog says the animals need a wash, then a tap on the door goes on to Shower.</summary>
    public static class BeforeShowerScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            DogBeforeShower dog = Add<DogBeforeShower>(Dog("Dog", -5f, -2f, "stand", 1f, "talk", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.audioGoToShower = Clip("dog-go-to-shower", 3f);

            Door door = Door("shower-door", 4f, 0f, 3f, 5f, "Shower");
            dog.transformTip = door.transform;

            Finish();
        }
    }
}
