using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Before the pen: the dog sends the player to the sheep, the factory is shut, the door goes on to FeedSheep.</summary>
    public static class BeforeSheepScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            DogBeforeSheeps dog = Add<DogBeforeSheeps>(Dog("Dog", -5f, -2f, "stand", 1f, "talk2", 1f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.audioGoToSheep = Clip("dog-go-to-sheep", 3f);

            GameObject factory = Obj("ClosedFactoryDoor", -1f, 1f);
            SpriteOn(factory, "factory-closed");
            Box(factory, 3f, 4f);
            ClosedFactoryDoor closed = Add<ClosedFactoryDoor>(factory);
            closed.dog = dog;
            closed.audioNoSheeps = Clip("dog-no-sheeps", 2f);

            Door door = Door("pen-door", 5f, 0f, 2f, 3f, "FeedSheep");
            dog.transformTip = door.transform;

            Finish();
        }
    }
}
