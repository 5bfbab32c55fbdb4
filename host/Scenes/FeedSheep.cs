/*
 * Builds the sheep-pen scene in code and wires the props to one another. Several objects are
 * shared: one FlyHeart serves the house, bowl, broom and both sheep; one Heart is referenced by
 * the fly heart, rain, clipper and sheep; one Shit, Rain and WaterBowl serve both sheep. Pairs
 * that point at each other are closed after the second one is made: house and rain, bowl and
 * kettle, broom and droppings, heart and clipper. The sheep come last among the actors, since they
 * need all of these, and their array then goes to the house, clipper, grass and shed.
 */
using DragonBones;
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The sheep pen: grass from the shed, water from the kettle, the broom for droppings and the
    /// house in the rain fill the heart; then the clipper shears the sheep and their wools go into
    /// the bag, and a full bag goes on to BeforeFactory.
    /// </summary>
    public static class FeedSheepScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();
            // One word panel serves both sheep's wools and is passed to Wools below.
            WordPanel wordPanel = WordPanel("WordPanel", 0f, 1f);

            GameObject bagObject = Obj("Bag", 7.5f, 6.5f);
            SpriteOn(bagObject, "bag");
            Bag bag = Add<Bag>(bagObject);
            bag.animator = bagObject.AddComponent<Animator>();
            bag.moveTo = Add<IMoveTo>(bagObject);
            // Two matches the sheep built below, each of which carries one ShavedWools.
            bag.maxWoolNbr = 2;
            bag.showPosition = new Vector2(7.5f, 3.5f);
            bag.audioAdd = Clip("bag-add", 0.5f);
            // BagPoint sits at the bag's showPosition, three units below where the bag starts, and
            // is the target transform handed to each sheep's wools.
            Transform bagPoint = Obj("BagPoint", 7.5f, 3.5f).transform;

            GameObject heartObject = Obj("Heart", -6.5f, 4.2f);
            Heart heart = Add<Heart>(heartObject);
            heart.imageHeart = Image("HeartFill", heartObject, -6.5f, 4.2f);
            heart.maxValue = 80;
            heart.effectAdd = Particles("EffectAdd", heartObject);
            heart.audioAdd = Clip("heart-add", 0.5f);

            // The flying heart starts hidden at the origin with z -2, one step past the -1 given
            // to the kettle, broom, clipper and wools.
            GameObject flyObject = Hide(Obj("FlyHeart", 0f, 0f, null, -2f));
            SpriteOn(flyObject, "fly-heart");
            FlyHeart flyHeart = Add<FlyHeart>(flyObject);
            flyHeart.parabolicTo = Add<IParabolicTo>(flyObject);
            flyHeart.parabolicTo.time = 1f;
            flyHeart.heart = heart;
            flyHeart.effectTrail = Particles("EffectTrail", flyObject);

            GameObject houseObject = Obj("House", 6f, 1.5f);
            SpriteOn(houseObject, "house");
            House house = Add<House>(houseObject);
            house.transformHouseCenter = Obj("HouseDoor", 6f, 1f, houseObject).transform;
            // Two in-house points, one per sheep, on either side of the door at x 6: 5.3 and 6.7.
            house.transformsInHouse = new[] { Obj("InHouse1", 5.3f, 1.8f, houseObject).transform, Obj("InHouse2", 6.7f, 1.8f, houseObject).transform };
            house.flyHeart = flyHeart;
            house.range = 1.5f;
            house.inHouseScale = new Vector3(0.8f, 0.8f, 1f);
            house.audioSet = Clip("house-set", 0.5f);

            GameObject rainObject = Obj("Rain", 0f, 5f);
            Rain rain = Add<Rain>(rainObject);
            rain.house = house;
            rain.heart = heart;
            rain.effectRain = Particles("EffectRain", rainObject);
            rain.rainTime = 15f;
            rain.minDelay = 25f;
            rain.maxDelay = 35f;
            // Rain needs the house when it is made, so the house gets its rain only now.
            house.rain = rain;

            GameObject bowlObject = Obj("WaterBowl", 4f, -3.5f);
            SpriteOn(bowlObject, "water-bowl");
            WaterBowl bowl = Add<WaterBowl>(bowlObject);
            bowl.animator = bowlObject.AddComponent<Animator>();
            bowl.transformsDrink = new[] { Obj("DrinkLeft", 2.8f, -3.3f, bowlObject).transform, Obj("DrinkRight", 5.2f, -3.3f, bowlObject).transform };
            // Directions pair with drink points by index: the left point at x 2.8 faces Right and
            // the right point at x 5.2 faces Left, both towards the bowl at x 4.
            bowl.drinkDirections = new[] { SheepInFence.Direction.Right, SheepInFence.Direction.Left };
            bowl.flyHeart = flyHeart;

            GameObject kettleObject = Obj("Waterkettle", 7.5f, -4f, null, -1f);
            SpriteOn(kettleObject, "kettle");
            Box(kettleObject, 1.2f, 1.2f);
            Waterkettle kettle = Add<Waterkettle>(kettleObject);
            kettle.animator = kettleObject.AddComponent<Animator>();
            kettle.animator.AddClipEvent("Add", 0.3f, "PlayEffectWater");
            // Both water events fall inside the 2-second addAnimationTime set below: on at 0.3 s
            // and off at 1.8 s of the Add clip.
            kettle.animator.AddClipEvent("Add", 1.8f, "StopEffectWater");
            kettle.parabolicTo = Add<IParabolicTo>(kettleObject);
            // The shadow is a child of the kettle, half a unit below it.
            kettle.shadow = Obj("KettleShadow", 7.5f, -4.5f, kettleObject);
            kettle.effectWater = Particles("EffectWater", kettleObject);
            kettle.waterBowl = bowl;
            kettle.range = 1f;
            kettle.addAnimationTime = 2f;
            kettle.audioPopBack = Clip("pop-back", 0.3f);
            kettle.audioAddWater = Clip("add-water", 3f);
            bowl.waterKettle = kettle;

            GameObject broomObject = Obj("Broom", -8f, -3.5f, null, -1f);
            SpriteOn(broomObject, "broom");
            Box(broomObject, 1f, 2f);
            Broom broom = Add<Broom>(broomObject);
            broom.animator = broomObject.AddComponent<Animator>();
            // The sweep sound is keyed to 0.2 s into the Get clip, within the 1-second
            // getShitAnimationTime.
            broom.animator.AddClipEvent("Get", 0.2f, "PlayAudioSweep");
            broom.parabolicTo = Add<IParabolicTo>(broomObject);
            broom.flyHeart = flyHeart;
            broom.getShitAnimationTime = 1f;
            broom.range = 1f;
            broom.audioPopBack = Clip("pop-back", 0.3f);
            broom.audioSweep = Clip("sweep", 1f);

            // A single hidden Shit object is shared by the broom and both sheep.
            GameObject shitObject = Hide(Obj("Shit", 0f, 0f));
            SpriteOn(shitObject, "shit");
            Shit shit = Add<Shit>(shitObject);
            shit.broom = broom;
            broom.shit = shit;

            GameObject shavingObject = Obj("Shaving", 0f, 4f, null, -1f);
            Box(shavingObject, 1f, 1f);
            Shaving shaving = Add<Shaving>(shavingObject);
            // The renderer returned by SpriteOn is kept on the clipper script together with the
            // two sorting values below.
            shaving.spriteRenderer = SpriteOn(shavingObject, "clipper");
            shaving.animator = shavingObject.AddComponent<Animator>();
            shaving.animator.AddClipEvent("Shave", 0.2f, "PlayAudioShave");
            shaving.parabolicTo = Add<IParabolicTo>(shavingObject);
            shaving.rain = rain;
            shaving.heart = heart;
            shaving.shadow = Obj("ShavingShadow", 0f, 3.5f, shavingObject);
            shaving.shaveAnimationTime = 2f;
            shaving.range = 1.5f;
            shaving.normalSortingOrder = 20;
            // Both clipper orders, 20 at rest and 30 while dragged, are above the sortingOrder of
            // 10 set on SheepsSorting.
            shaving.dragSortingOrder = 30;
            shaving.audioPopBack = Clip("pop-back", 0.3f);
            shaving.audioShave = Clip("shave", 2f);
            heart.shaving = shaving;

            // One Words pair is shared by both wools.
            WordPanel.Words wordsYangMao = Words("羊", "毛");
            SheepInFence[] sheeps =
            {
                Sheep("SheepA", -3f, -1.5f, shit, flyHeart, rain, heart, bowl, Wools("WoolsA", wordPanel, bag, bagPoint, wordsYangMao)),
                Sheep("SheepB", 1f, -2.5f, shit, flyHeart, rain, heart, bowl, Wools("WoolsB", wordPanel, bag, bagPoint, wordsYangMao)),
            };
            house.sheeps = sheeps;
            shaving.sheeps = sheeps;
            SheepsSorting sorting = Add<SheepsSorting>(Obj("SheepsSorting"));
            // SheepsSorting takes the array's order as it stands: index 0 is SheepA and index 1 is
            // SheepB.
            sorting.sheepA = sheeps[0];
            sorting.sheepB = sheeps[1];
            sorting.sortingOrder = 10;

            // The shed's grass is one hidden object at z -2, separate from the per-sheep
            // GrassFeeded made in Sheep; the shed gets this GameObject itself, not a script.
            GameObject grassObject = Hide(Obj("GrassForSheeps", 0f, 0f, null, -2f));
            SpriteOn(grassObject, "grass");
            GrassForSheeps grass = Add<GrassForSheeps>(grassObject);
            grass.sheeps = sheeps;
            grass.feedRange = 1f;

            GameObject shedObject = Obj("Shed", -7.5f, 2f);
            SpriteOn(shedObject, "shed");
            Box(shedObject, 2f, 2f);
            Shed shed = Add<Shed>(shedObject);
            shed.grasses = grassObject;
            shed.sheeps = sheeps;

            FeedSheepsLogic logic = Add<FeedSheepsLogic>(Obj("FeedSheepsLogic"));
            logic.bag = bag;
            logic.audioIntro = Clip("feed-sheep-intro", 3f);
            logic.nextSceneName = "BeforeFactory";

            Finish();
        }

        /// <summary>A sheep of the pen, its eating, droppings, body and wool points, and its own grass.</summary>
        private static SheepInFence Sheep(string name, float x, float y, Shit shit, FlyHeart flyHeart, Rain rain, Heart heart, WaterBowl bowl, ShavedWools wools)
        {
            GameObject go = Obj(name, x, y);
            // Each sheep gets a 2 by 1.5 box, its own movers, and the shared pen objects passed
            // in.
            Box(go, 2f, 1.5f);
            SheepInFence sheep = Add<SheepInFence>(go);
            sheep.dragonbone = Armature(go, "angry_run", 0.5f, "shaving", 2f);
            sheep.moveTo = Add<IMoveTo>(go);
            sheep.parabolicTo = Add<IParabolicTo>(go);
            sheep.scaleTo = Add<IScaleTo>(go);
            sheep.defaultDirection = SheepInFence.Direction.Right;
            // The active area runs from x -6 to 2.5 and from y -4.5 to -0.5; both start points,
            // (-3, -1.5) and (1, -2.5), lie inside it.
            sheep.activeRect = new Rect(-6f, -4.5f, 8.5f, 4f);
            sheep.walkSpeed = 1f;
            sheep.runSpeed = 3f;
            sheep.pickUpHight = 0.5f;
            sheep.pickUpScale = new Vector2(1.2f, 1.2f);
            // Child points are computed from the sheep's x and y: for SheepA at (-3, -1.5) the eat
            // point is (-2, -1.7) and the droppings point is (-4.2, -2.1).
            sheep.transformEat = Obj("Eat", x + 1f, y - 0.2f, go).transform;
            sheep.transformShit = Obj("ShitPoint", x - 1.2f, y - 0.6f, go).transform;
            sheep.transformBody = Obj("Body", x, y, go).transform;
            sheep.transformWool = Obj("WoolPoint", x, y + 0.2f, go).transform;

            GameObject grassObject = Hide(Obj("Grass", x + 1f, y - 0.5f, go));
            GrassFeeded grass = Add<GrassFeeded>(grassObject);
            // Two tufts, 0.2 apart, around the grass point at x + 1.
            grass.tufts = new[] { Obj("Tuft1", x + 0.9f, y - 0.5f, grassObject), Obj("Tuft2", x + 1.1f, y - 0.5f, grassObject) };
            foreach (GameObject tuft in grass.tufts) SpriteOn(tuft, "grass-tuft");
            sheep.grass = grass;

            sheep.shit = shit;
            sheep.flyHeart = flyHeart;
            sheep.rain = rain;
            sheep.heart = heart;
            sheep.waterBowl = bowl;
            sheep.wools = wools;
            // Eating and drinking share a 20-second cooldown; droppings come on a 15-second one.
            sheep.eatCoolDown = 20f;
            sheep.drinkCoolDown = 20f;
            sheep.shitCoolDown = 15f;
            sheep.audioDropDown = Clip("sheep-drop", 0.5f);
            return sheep;
        }

        /// <summary>A sheep's shorn wool: off until the clipper has sheared it, then tapped into the bag.</summary>
        private static ShavedWools Wools(string name, WordPanel wordPanel, Bag bag, Transform bagPoint, WordPanel.Words wordsYangMao)
        {
            // Wools start hidden at the origin with z -1 and get a 1.2 by 1 box and their own
            // parabola and scale movers.
            GameObject go = Hide(Obj(name, 0f, 0f, null, -1f));
            SpriteOn(go, "wools");
            Box(go, 1.2f, 1f);
            ShavedWools wools = Add<ShavedWools>(go);
            wools.wordPanel = wordPanel;
            wools.parabolicTo = Add<IParabolicTo>(go);
            wools.scaleTo = Add<IScaleTo>(go);
            wools.bag = bag;
            wools.transformBag = bagPoint;
            wools.wordsYangMao = wordsYangMao;
            return wools;
        }
    }
}
