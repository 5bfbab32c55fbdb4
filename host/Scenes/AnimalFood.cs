/*
 * Builds the AnimalFood scene with the camera, back button, cart, dog, zoo door and one appear
 * effect, then five foods that fly to the same cart, each with its own word pair. All of these are
 * gathered onto one GetAnimalFoodLogic along with the word card and the next scene, Zoo.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The animals' food: each food's word card shows until its close button is pressed, then the
    /// food flies into the cart; the zoo door opens and the dog leads on to Zoo.
    /// </summary>
    public static class AnimalFoodScene
    {
        public static void Build()
        {
            Camera();
            BackButton();

            GameObject cart = Obj("Cart", -3f, -3f);
            SpriteOn(cart, "cart");

            GameObject dogObject = Dog("Dog", -6f, -2f, "stand", 1f, "talk", 1f);
            DogPrepareFood dog = Add<DogPrepareFood>(dogObject);
            // Dog has already put the armature on this object, so the script takes that component
            // rather than adding a second one.
            dog.dragonbone = dogObject.GetComponent<DragonBones.UnityArmatureComponent>();

            GameObject doorObject = Obj("ZooDoor", 6f, 0f);
            SpriteOn(doorObject, "zoo-door");
            ZooDoor zooDoor = Add<ZooDoor>(doorObject);
            zooDoor.moveTo = Add<IMoveTo>(doorObject);
            // The door keeps x 6 and opens to a point 6 units above the closed one, which is where
            // it is built.
            zooDoor.closePosition = new Vector2(6f, 0f);
            zooDoor.openPosition = new Vector2(6f, 6f);
            zooDoor.moveSpeed = 3f;
            zooDoor.audioDoorOpen = Clip("zoo-door-open", 1f);

            // A single appear effect, under its own Effects root, is handed to all five foods.
            ParticleSystem effectAppear = Particles("EffectAppear", Obj("Effects"));

            GetAnimalFoodLogic logic = Add<GetAnimalFoodLogic>(Obj("GetAnimalFoodLogic"));
            logic.dog = dog;
            logic.wordPanel = WordPanel();
            // The foods sit in a row at y 1, spaced 1.5 apart from x -1 to 5.
            logic.grass = Food("Grass", -1f, Words("qing", "cao"), cart, effectAppear);
            logic.bamboo = Food("Bamboo", 0.5f, Words("zhu", "zi"), cart, effectAppear);
            logic.leaf = Food("Leaf", 2f, Words("shu", "ye"), cart, effectAppear);
            logic.meat = Food("Meat", 3.5f, Words("rou", "kuai"), cart, effectAppear);
            logic.carrot = Food("Carrot", 5f, Words("luo", "bo"), cart, effectAppear);
            logic.zooDoor = zooDoor;
            logic.audioPrepareFood = Clip("dog-prepare-food", 3f);
            logic.audioAnimalHungry = Clip("dog-animals-hungry", 2f);
            logic.nextSceneName = "Zoo";

            Finish();
        }

        /// <summary>A food, hidden until it appears, that flies into the cart.</summary>
        private static FoodForAnimals Food(string name, float x, WordPanel.Words words, GameObject cart, ParticleSystem effectAppear)
        {
            // Hide puts this root in Kit's hidden set, so Finish leaves the food off.
            GameObject go = Hide(Obj(name, x, 1f));
            SpriteOn(go, name.ToLowerInvariant());
            FoodForAnimals food = Add<FoodForAnimals>(go);
            food.parabolicTo = Add<IParabolicTo>(go);
            food.parabolicTo.time = 1f;
            // Vector3 is a struct, so the cart's position is copied here and each food targets
            // (-3, -3, 0) even if the cart moves later.
            food.targetPosition = cart.transform.position;
            food.wordsFood = words;
            food.effectAppear = effectAppear;
            food.appearAnimationTime = 0.5f;
            food.audioAppear = Clip("food-appear", 0.5f);
            food.audioPutIn = Clip("food-put-in", 0.5f);
            return food;
        }
    }
}
