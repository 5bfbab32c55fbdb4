/*
 * Builds the zoo scene in a fixed order: camera, hint hand and back button, a three-piece
 * scrolling ground, then the cart with the dog following it. After those come the camera follower,
 * the food selector with its five foods, and finally the logic object that holds a word panel and
 * seven houses. The cart is shared state: the dog, the foods, the animals and the logic all hold a
 * reference to it, so it must exist before any of them. Reflection fills two gaps: a non-public
 * field on ScrollBackground, and animal fields that only some animal classes declare.
 */
using System.Reflection;
using DragonBones;
using privetia;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The zoo: the dog pushes the food cart from house to house; at each the player taps the sign,
    /// closes the word card, picks a food with a FoodSelector button (Select1..Select4) and drags
    /// it onto the animal. After the last house the dog talks and BeforeShower loads.
    /// </summary>
    public static class ZooScene
    {
        /// <summary>
        /// This one constant places the houses (index times 12 gives x 0, 12, … 72) and is also
        /// handed to the logic, which keeps the two in step.
        /// </summary>
        private const float HouseDistance = 12f;

        public static void Build()
        {
            Camera camera = Camera();
            TipHand();
            BackButton();

            ScrollBackground background = Add<ScrollBackground>(Obj("Background"));
            background.relativeCamera = camera;
            background.singleBackgroundLength = 20f;
            background.backgrounds = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // The ground pieces land at x -20, 0 and 20, which matches the 20-unit piece
                // length so they meet edge to edge.
                background.backgrounds[i] = Obj("Ground" + i, -20f + 20f * i, 0f, background.gameObject, 5f);
                SpriteOn(background.backgrounds[i], "zoo-ground");
            }
            // Sets the non-public field currentBackground to the third piece (x 20). If that field
            // is renamed, GetField returns null and this line throws.
            typeof(ScrollBackground).GetField("currentBackground", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(background, background.backgrounds[2]);

            GameObject cartObject = Obj("Cart", -10f, -3f);
            SpriteOn(cartObject, "cart");
            DogCart cart = Add<DogCart>(cartObject);
            cart.moveTo = Add<IMoveTo>(cartObject);
            cart.speed = 4f;
            cart.sourceOfCart = cartObject.AddComponent<AudioSource>();
            // The rolling clip loops on the cart's own AudioSource.
            cart.sourceOfCart.clip = Clip("cart-rolling", 2f);
            cart.sourceOfCart.loop = true;
            cart.audioFeedWrong = Clip("dog-feed-wrong", 1.5f);

            GameObject dogObject = Obj("Dog", -10f, -3f);
            // The dog object follows the cart's transform; both start at (-10, -3).
            Add<FollowTransform>(dogObject).transformTarget = cartObject.transform;
            DogPushCart dog = Add<DogPushCart>(dogObject);
            dog.dragonboneSide = Armature(Obj("DogSide", -12f, -2f, dogObject), "stand", 1f, "talk", 1f, "walk_tui", 1f);
            dog.dragonboneHalfSide = Armature(Obj("DogHalfSide", -12f, -2f, dogObject), "stand", 1f, "talk", 1f);
            // The cart and the dog hold references to each other.
            cart.dog = dog;

            ZooCamera zooCamera = Add<ZooCamera>(camera.gameObject);
            zooCamera.transformDog = dogObject.transform;
            zooCamera.minOffsetX = 5f;

            // The selector is built after the cart because the foods and their InCart and OutCart
            // points are parented to it.
            cart.foodSelector = Selector(camera, cart);

            ZooLogic logic = Add<ZooLogic>(Obj("ZooLogic"));
            logic.wordPanel = WordPanel();
            // The word panel is bound to the camera transform, the same way the food selector is.
            Add<BindTransform>(logic.wordPanel.gameObject).bindTransform = camera.transform;
            logic.dogCart = cart;
            logic.houseDistance = HouseDistance;
            logic.offsetCartToHouse = -5f;
            logic.audioCallOut = Clip("dog-call-out", 1.5f);
            logic.audioFeedOKs = new[] { Clip("dog-feed-ok", 1f), Clip("dog-feed-great", 1f) };
            logic.audioFeedAll = Clip("dog-feed-all", 2f);
            logic.nextSceneName = "BeforeShower";
            // House indices 0 to 6 fix both the order along the road and the x positions. Cow,
            // Horse and Sheep share grass, so one food type can be right at several houses.
            logic.animalHouses = new[]
            {
                House<Cow>(0, "Cow", FoodType.Grass, Words("nai", "niu"), cart),
                House<Elephant>(1, "Elephant", FoodType.Leaf, Words("da", "xiang"), cart),
                House<Horse>(2, "Horse", FoodType.Grass, Words("xiao", "ma"), cart),
                House<Panda>(3, "Panda", FoodType.Bamboo, Words("xiong", "mao"), cart),
                House<Rabbit>(4, "Rabbit", FoodType.Carrot, Words("tu", "zi"), cart),
                House<Sheep>(5, "Sheep", FoodType.Grass, Words("mian", "yang"), cart),
                House<Tigger>(6, "Tigger", FoodType.Meat, Words("lao", "hu"), cart),
            };

            Finish();
        }

        /// <summary>The food buttons, kept on screen under the camera, and the five foods in the cart.</summary>
        private static FoodSelector Selector(Camera camera, DogCart cart)
        {
            // The four buttons are spread at x -3, -1, 1 and 3, with y -4.5.
            GameObject go = Obj("FoodSelector", 0f, -4.5f);
            Add<BindTransform>(go).bindTransform = camera.transform;
            FoodSelector selector = Add<FoodSelector>(go);
            selector.animator = go.AddComponent<Animator>();
            selector.btnSelects = new Button[4];
            for (int i = 0; i < 4; i++)
                selector.btnSelects[i] = Button("Select" + (i + 1), null, go, -3f + 2f * i, -4.5f);
            selector.btnSpriteGrass = Sprite("btn-grass");
            selector.btnSpriteLeaf = Sprite("btn-leaf");
            selector.btnSpriteBamboo = Sprite("btn-bamboo");
            selector.btnSpriteMeat = Sprite("btn-meat");
            selector.btnSpriteCarrot = Sprite("btn-carrot");
            selector.audioCao = Clip("cao", 1f);
            selector.audioYe = Clip("ye", 1f);
            selector.audioRou = Clip("rou", 1f);
            selector.audioZhu = Clip("zhu", 1f);
            selector.audioLuoBo = Clip("luobo", 1f);

            // Both points are children of the cart, and all five foods share them.
            Transform inCart = Obj("InCart", -10f, -2.5f, cart.gameObject).transform;
            Transform outCart = Obj("OutCart", -7.5f, -1f, cart.gameObject).transform;
            selector.foodGrass = Food("FoodGrass", FoodType.Grass, cart, inCart, outCart);
            selector.foodLeaf = Food("FoodLeaf", FoodType.Leaf, cart, inCart, outCart);
            selector.foodBamboo = Food("FoodBamboo", FoodType.Bamboo, cart, inCart, outCart);
            selector.foodMeat = Food("FoodMeat", FoodType.Meat, cart, inCart, outCart);
            selector.foodCarrot = Food("FoodCarrot", FoodType.Carrot, cart, inCart, outCart);
            return selector;
        }

        private static FoodToFeed Food(string name, FoodType type, DogCart cart, Transform inCart, Transform outCart)
        {
            // Each food starts hidden at InCart's current position, parented to the cart. Its
            // object name is also its sprite key, for example "FoodGrass".
            GameObject go = Hide(Obj(name, inCart.position.x, inCart.position.y, cart.gameObject, -1f));
            SpriteOn(go, name);
            FoodToFeed food = Add<FoodToFeed>(go);
            food.foodType = type;
            food.dogCart = cart;
            food.parabolicTo = Add<IParabolicTo>(go);
            food.moveTo = Add<IMoveTo>(go);
            food.transformInCart = inCart;
            food.transformOutCart = outCart;
            // The collider created by Box is kept on the food.
            food.collider = Box(go);
            return food;
        }

        /// <summary>A house with its sign and its animal, small inside the door until it walks out.</summary>
        private static AnimalHouse House<T>(int index, string animalName, FoodType food, WordPanel.Words name, DogCart cart) where T : AnimalInHouse
        {
            // Example: Panda, at index 3, lands at x 36.
            float x = index * HouseDistance;
            GameObject houseObject = Obj(animalName + "House", x, 0f);
            SpriteOn(houseObject, "house");
            AnimalHouse house = Add<AnimalHouse>(houseObject);
            // Clip keys use the lowercased name, for example "Elephant" becomes
            // "dog-intro-elephant".
            house.audioIntro = Clip("dog-intro-" + animalName.ToLowerInvariant(), 2f);
            house.audioFood = Clip("dog-food-" + animalName.ToLowerInvariant(), 1.5f);

            GameObject brandObject = Obj(animalName + "Sign", x - 2f, 2.5f, houseObject);
            SpriteOn(brandObject, "sign-" + animalName.ToLowerInvariant());
            house.animalBrand = Add<AnimalBrand>(brandObject);
            house.animalBrand.collider = Box(brandObject, 2f, 1f);
            // The sign's collider starts disabled, so the sign cannot be tapped until something
            // enables it.
            house.animalBrand.collider.enabled = false;
            house.animalBrand.animalName = name;

            GameObject animalObject = Obj(animalName, x, 0.5f, houseObject);
            // Half scale is how the animal appears small inside the door.
            animalObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            Box(animalObject, 2f, 2f);
            T animal = Add<T>(animalObject);
            animal.preferFood = food;
            animal.dogCart = cart;
            animal.audioAnimal = Clip("animal-" + animalName.ToLowerInvariant(), 1f);
            animal.eatPoint = Obj("EatPoint", x, 0.5f, animalObject).transform;
            house.animalInHouse = animal;
            // These fields are set by name because each animal class declares its own. A class
            // without one of them simply skips it.
            Set(animal, "dragonbone", Armature(animalObject));
            Set(animal, "moveTo", Add<IMoveTo>(animalObject));
            Set(animal, "scaleTo", Add<IScaleTo>(animalObject));
            Set(animal, "outPoint", Obj(animalName + "Out", x + 1f, -2f, houseObject).transform);
            Set(animal, "moveSpeed", 2f);
            return house;
        }

        /// <summary>Sets a field the animal classes each declare for themselves, where this one has it.</summary>
        private static void Set(object target, string field, object value)
        {
            // GetField with only a name finds public fields alone, so a private or misspelled
            // field gives null and the value is silently dropped.
            FieldInfo f = target.GetType().GetField(field);
            if (f != null) f.SetValue(target, value);
        }
    }
}
