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

            GameObject doorObject = Obj("Door", 4f, 0f);
            SpriteOn(doorObject, "zoo-door");
            Box(doorObject, 3f, 4f);
            Door door = Add<Door>(doorObject);
            door.nextSceneName = "AnimalFood";

            DogBeforeZoo dog = Add<DogBeforeZoo>(Dog("Dog", -4f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.transformTip = doorObject.transform;
            dog.audioGoToZoo = Clip("dog-go-to-zoo", 3f);

            Finish();
        }
    }
}
