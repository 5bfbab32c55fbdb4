using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The harvest: the dog asks to put the crops away, the player drags Cabbage, Pumpkin and Wheat
    /// each to its basket, the dog praises, and BeforeKitchen loads.
    /// </summary>
    public static class HarvestScene
    {
        public static void Build()
        {
            Camera();
            BackButton();

            DogBeforePlants dog = Add<DogBeforePlants>(Dog("Dog", -6.5f, -2f, "stand", 1f, "talk", 2f));
            dog.dragonbone = dog.GetComponent<DragonBones.UnityArmatureComponent>();
            dog.audioPutPlantsInBowl = Clip("dog-put-plants", 3f);
            dog.audioGoodHarvest = Clip("dog-good-harvest", 2f);

            HarvestLogic logic = Add<HarvestLogic>(Obj("HarvestLogic"));
            logic.dog = dog;
            logic.nextSceneName = "BeforeKitchen";
            logic.plants = new[]
            {
                Crop("Cabbage", -2.5f, "baicai"),
                Crop("Pumpkin", 1f, "nangua"),
                Crop("Wheat", 4.5f, "guzi"),
            };

            Finish();
        }

        /// <summary>The crop up on the field and its basket below it, which says the crop's word when filled.</summary>
        private static GettedPlants Crop(string name, float x, string word)
        {
            GameObject basketObject = Obj("Basket" + name, x, -3f, null, 1f);
            SpriteOn(basketObject, "basket");
            Basket basket = Add<Basket>(basketObject);
            basket.animator = basketObject.AddComponent<Animator>();
            basket.audioWord = Clip(word, 1f);

            GameObject go = Obj(name, x, 1.5f);
            SpriteOn(go, name.ToLower());
            Box(go, 1.5f, 1.5f);
            GettedPlants plant = Add<GettedPlants>(go);
            plant.parabolicTo = Add<IParabolicTo>(go);
            plant.targetBasket = basket;
            plant.detectRange = 1f;
            plant.audioPopBack = Clip("pop-back", 0.3f);
            plant.audioSet = Clip("set", 0.3f);
            return plant;
        }
    }
}
