using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Outside the wool factory: the dog tells the way in, a tap on the door goes on to WashWool.</summary>
    public static class BeforeFactoryScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            Door door = Door("factory-door", 3f, -1f, 2f, 3f, "WashWool");

            DogBeforeFactory dog = Add<DogBeforeFactory>(Dog("Dog", -5f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.transformTip = door.transform;
            dog.audioGoToFactory = Clip("dog-go-to-factory", 3f);

            Finish();
        }
    }
}
