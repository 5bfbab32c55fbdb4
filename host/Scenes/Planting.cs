/*
 * Builds the planting scene: a camera with a mover, two lands of slots with a crop on each slot,
 * four tools plus a sprayer, a water source, a seedling bunch, a sky and a sun, all collected on
 * one Plants object. Lands are built before crops, because each crop is placed at its slot's
 * worked state and stored back into that slot. The three wheats are shared by the reaper, the
 * sun's third group and the Plants list. The vegetables list feeds the sun's groups first and only
 * then gains the wheats, so the Plants object ends up with all seven crops.
 */
using System.Collections.Generic;
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The planting scene: the left land (SlotL1-4, cabbages and pumpkins) and the right land
    /// (SlotR1-3, wheat), the tools that appear one after another, the water source, the bunch of
    /// seedlings, the sky and the sun; then the crops to tap and the reaper. Goes on to Harvest.
    /// </summary>
    public static class PlantingScene
    {
        public static void Build()
        {
            // The camera gets its own mover, and MyCamera is given two points: right (3, 0) and
            // center (0, 0).
            Camera camera = Camera();
            MyCamera myCamera = Add<MyCamera>(camera.gameObject);
            myCamera.moveTo = Add<IMoveTo>(camera.gameObject);
            myCamera.right = new Vector2(3f, 0f);
            myCamera.center = Vector2.zero;
            TipHand();
            BackButton();
            WordPanel wordPanel = WordPanel();
            GameObject effects = Obj("Effects");
            // This one particle system under Effects is shared by every crop as its state change
            // effect.
            ParticleSystem effectStateChange = Particles("EffectStateChange", effects);

            Plants plants = Add<Plants>(Obj("Plants"));
            plants.wordPanel = wordPanel;
            plants.wordsBaiCai = Words("bai", "cai");
            plants.wordsNanGua = Words("nan", "gua");
            plants.wordsGuZi = Words("gu", "zi");
            plants.nextSceneName = "Harvest";

            // The reaper is made, hidden, before the lands so the wheats can point at it. Its
            // plant list is filled only once the wheats exist.
            ToolReaper reaper = Add<ToolReaper>(Hide(Obj("ToolReaper", 0f, -3f, null, -2f)));
            Tool(reaper.gameObject, "reaper", effects, out reaper.animator, out reaper.effectAppear, out reaper.effectDisappear, out reaper.audioAppear, out reaper.audioDisappear);
            reaper.myCamera = myCamera;
            reaper.parabolicTo = Add<IParabolicTo>(reaper.gameObject);
            reaper.transformHead = Obj("Head", 0f, -3f, reaper.gameObject).transform;
            reaper.reaperRange = 1f;
            reaper.audioReaper = Clip("reaper-work", 1f);

            // With firstX -7.5 and 4 slots, the slots sit at -7.5, -5.5, -3.5 and -1.5, and the
            // land at -7.5 + 4 - 1 = -4.5, their middle.
            LandLeft landLeft = Land<LandLeft>("LandLeft", "L", "Hoed", -7.5f, 4);
            // Slot order sets crop order: slots 0 and 1 get cabbages, and slots 2 and 3 get
            // pumpkins.
            List<Plant> vegetables = new List<Plant>
            {
                Crop<Cabbage>("Cabbage1", landLeft.slots[0], plants, effectStateChange),
                Crop<Cabbage>("Cabbage2", landLeft.slots[1], plants, effectStateChange),
                Crop<Pumpkin>("Pumpkin1", landLeft.slots[2], plants, effectStateChange),
                Crop<Pumpkin>("Pumpkin2", landLeft.slots[3], plants, effectStateChange),
            };
            // The slots sit at 2, 4 and 6, with the land at 4. There is one wheat per slot, so the
            // slot count sets the wheat count.
            LandRight landRight = Land<LandRight>("LandRight", "R", "Raked", 2f, 3);
            List<Plant> wheats = new List<Plant>();
            for (int i = 0; i < landRight.slots.Length; i++)
            {
                Wheat wheat = Crop<Wheat>("Wheat" + (i + 1), landRight.slots[i], plants, effectStateChange);
                wheat.toolReaper = reaper;
                wheats.Add(wheat);
            }
            reaper.plants = wheats.ToArray();

            ToolHoe hoe = Add<ToolHoe>(Hide(Obj("ToolHoe", -4f, 0f, null, -2f)));
            Tool(hoe.gameObject, "hoe", effects, out hoe.animator, out hoe.effectAppear, out hoe.effectDisappear, out hoe.audioAppear, out hoe.audioDisappear);
            hoe.landLeft = landLeft;
            // The hoe's rect covers x -8.5 to -0.5 and y -4 to -2, the band around the left slots
            // on y -3.
            hoe.workingRect = new Rect(-8.5f, -4f, 8f, 2f);
            hoe.hitPoint = hoe.transform;
            hoe.effectHit = Particles("EffectHoe", effects);
            hoe.audioEffect = Clip("hoe-hit", 0.3f);
            hoe.animator.AddClipEvent("Work", 0.3f, "Hit", 0.6f);

            SeedsHolder seeds = Add<SeedsHolder>(Hide(Obj("SeedsHolder", -4f, 0f, null, -2f)));
            Tool(seeds.gameObject, "seeds", effects, out seeds.animator, out seeds.effectAppear, out seeds.effectDisappear, out seeds.audioAppear, out seeds.audioDisappear);
            // This is the same band but 4 high, y -4 to 0.
            seeds.workingRect = new Rect(-8.5f, -4f, 8f, 4f);
            seeds.effectSprinkle = Particles("EffectSprinkle", seeds.gameObject);
            seeds.audioSprinkleSeeds = Clip("seeds-sprinkle", 0.3f);
            seeds.animator.AddClipEvent("Work", 0.5f, "Sprinkle", 0.5f);
            // Two events at the same time, 0.5 on Work, one for the sprinkle and one for its
            // sound.
            seeds.animator.AddClipEvent("Work", 0.5f, "PlaySprinkleAudio", 0.5f);

            GameObject water = Obj("SourceOfWater", -8f, -0.5f);
            SpriteOn(water, "tap");
            Box(water, 1f, 1f);
            Sprayer sprayer = Add<Sprayer>(Hide(Obj("Sprayer", -4.5f, -1f, null, -2f)));
            SpriteOn(sprayer.gameObject, "sprayer");
            Box(sprayer.gameObject, 1.5f, 1f);
            sprayer.animator = sprayer.gameObject.AddComponent<Animator>();
            sprayer.landLeft = landLeft;
            sprayer.effectWaters = new[] { Particles("EffectWater1", sprayer.gameObject), Particles("EffectWater2", sprayer.gameObject) };
            sprayer.effectAppear = Particles("EffectSprayerAppear", effects);
            sprayer.effectDisappear = Particles("EffectSprayerDisappear", effects);
            sprayer.audioAppear = Clip("sprayer-appear", 0.5f);
            sprayer.audioDisappear = Clip("sprayer-disappear", 0.5f);
            sprayer.audioEffectWater = Clip("water", 1f);

            ToolRake rake = Add<ToolRake>(Hide(Obj("ToolRake", 4f, 0f, null, -2f)));
            Tool(rake.gameObject, "rake", effects, out rake.animator, out rake.effectAppear, out rake.effectDisappear, out rake.audioAppear, out rake.audioDisappear);
            rake.landRight = landRight;
            // The rake's rect covers x 0.5 to 8.5 and y -4 to -2, around the right slots at 2, 4
            // and 6.
            rake.workingRect = new Rect(0.5f, -4f, 8f, 2f);
            rake.hitPoint = rake.transform;
            rake.effectHit = Particles("EffectRake", effects);
            rake.audioEffect = Clip("rake-hit", 0.3f);
            rake.animator.AddClipEvent("Work", 0.3f, "Hit", 0.6f);

            BunchOfWheats bunch = Add<BunchOfWheats>(Obj("BunchOfWheats", 7.5f, -0.5f));
            // The three seedling sprites at x 7.2, 7.5 and 7.8 are centred on the bunch at 7.5.
            bunch.wheats = new GameObject[3];
            for (int i = 0; i < bunch.wheats.Length; i++)
                SpriteOn(bunch.wheats[i] = Obj("Seedling" + (i + 1), 7.2f + 0.3f * i, -0.5f, bunch.gameObject), "seedling");
            // The dragged seedling starts on the bunch with its sprite turned off. It has its own
            // collider and refers to both the bunch and the right land.
            GameObject dragged = Obj("WheatForDrag", 7.5f, -0.5f, null, -1f);
            Box(dragged, 1.5f, 1.5f);
            WheatForDrag wheatForDrag = Add<WheatForDrag>(dragged);
            wheatForDrag.landRight = landRight;
            wheatForDrag.bunchOfWheats = bunch;
            wheatForDrag.spriteRenderer = SpriteOn(dragged, "seedling");
            wheatForDrag.spriteRenderer.enabled = false;

            GameObject skyObject = Obj("Sky", 0f, 3.5f, null, 5f);
            // The sky's collider is 18 by 3 around y 3.5, so it spans y 2 to 5.
            Box(skyObject, 18f, 3f);
            Sky sky = Add<Sky>(skyObject);
            sky.clickGuidePosition = new Vector2(2f, 3.5f);

            Sun sun = Add<Sun>(Obj("Sun", -10f, 6f, null, -1f));
            sun.dragonbone = Armature(sun.gameObject, "sun", 2f, "tu", 1f);
            sun.moveTo = Add<IMoveTo>(sun.gameObject);
            sun.emitTransform = Obj("EmitPoint", -10f, 5.5f, sun.gameObject).transform;
            // The sun emits toward the strip x -8 to 8, y -2.5 to -1.5, just above the slots on y
            // -3 of both lands.
            sun.emitTargetRect = new Rect(-8f, -2.5f, 16f, 1f);
            sun.appearPosition = new Vector2(-6f, 3.5f);
            sun.effectSunshine = Particles("EffectSunshine", sun.gameObject);
            sun.audioEmitLight = Clip("sun-emit", 0.5f);
            // Groups are picked by type, so cabbages, pumpkins and wheats form three groups
            // whatever order the lists hold.
            sun.plantGroups = new[]
            {
                new Sun.PlantGroup { plants = vegetables.FindAll(p => p is Cabbage).ToArray() },
                new Sun.PlantGroup { plants = vegetables.FindAll(p => p is Pumpkin).ToArray() },
                new Sun.PlantGroup { plants = wheats.ToArray() },
            };
            // A single hidden lighter is handed to the sun as lighterPrefab. Its parabola has time
            // 1 and gravity -4.
            GameObject lighterObject = Hide(Obj("Lighter", 0f, 0f, null, -1f));
            SpriteOn(lighterObject, "light");
            Lighter lighter = Add<Lighter>(lighterObject);
            lighter.parabolicTo = Add<IParabolicTo>(lighterObject);
            lighter.parabolicTo.time = 1f;
            lighter.parabolicTo.gravity = -4f;
            sun.lighterPrefab = lighter;

            plants.toolHoe = hoe;
            plants.seedsHolder = seeds;
            plants.sourceOfWater = Add<SourceOfWater>(water);
            plants.sprayer = sprayer;
            plants.toolRake = rake;
            plants.landRight = landRight;
            plants.sky = sky;
            plants.sun = sun;
            // The wheats are appended only now, after the sun's groups are taken. Plants gets
            // seven crops: two cabbages, two pumpkins, then three wheats.
            vegetables.AddRange(wheats);
            plants.plants = vegetables.ToArray();

            Finish();
        }

        /// <summary>A tool's look, collider, animator and its appear and leave effects and sounds.</summary>
        private static void Tool(GameObject go, string name, GameObject effects, out Animator animator, out ParticleSystem appear, out ParticleSystem disappear, out AudioClip audioAppear, out AudioClip audioDisappear)
        {
            SpriteOn(go, name);
            Box(go, 1f, 1f);
            animator = go.AddComponent<Animator>();
            // The effect objects go under the shared Effects object and are named after the tool.
            // The sound keys are the tool name plus -appear and -disappear.
            appear = Particles("EffectAppear-" + name, effects);
            disappear = Particles("EffectDisappear-" + name, effects);
            audioAppear = Clip(name + "-appear", 0.5f);
            audioDisappear = Clip(name + "-disappear", 0.5f);
        }

        /// <summary>A land of slots 2 units apart on y = -3; each slot shows its worked state when worked.</summary>
        private static T Land<T>(string name, string side, string worked, float firstX, int count) where T : privetia.Land
        {
            // The land's x, firstX + count - 1, is the middle of slots 2 apart, since the last
            // slot is at firstX + 2(count - 1).
            T land = Add<T>(Obj(name, firstX + count - 1f, -3f, null, 2f));
            land.slots = new privetia.Land.Slot[count];
            for (int i = 0; i < count; i++)
            {
                GameObject slot = Obj("Slot" + side + (i + 1), firstX + 2f * i, -3f, land.gameObject, 2f);
                SpriteOn(slot, "ground");
                // The worked-state sprite is a hidden child of its slot, at the same place.
                GameObject state = Hide(Obj(worked, firstX + 2f * i, -3f, slot, 2f));
                SpriteOn(state, worked);
                land.slots[i] = new privetia.Land.Slot { workedStateGo = state };
            }
            return land;
        }

        /// <summary>A crop in its slot: collider off, animator off until harvest, three state children.</summary>
        private static T Crop<T>(string name, privetia.Land.Slot slot, Plants plants, ParticleSystem effect) where T : Plant
        {
            // The crop takes its place from the slot's worked state, so Land must already have
            // made that slot.
            Vector3 at = slot.workedStateGo.transform.position;
            GameObject go = Obj(name, at.x, at.y, null, 1f);
            // The crop is held as dynamic so the same field names can be set on any Plant type; it
            // is cast back to T on return.
            dynamic crop = Add<T>(go);
            crop.plants = plants;
            crop.effectStateChange = effect;
            crop.collider = Box(go, 1.5f, 1.5f);
            crop.collider.enabled = false;
            crop.animator = go.AddComponent<Animator>();
            // The collider and animator start disabled, and the three state children start hidden.
            // Each state's sprite key is the crop name plus the state.
            crop.animator.enabled = false;
            crop.plantedStateGo = Hide(Obj("Planted", at.x, at.y, go));
            crop.growingStateGo = Hide(Obj("Growing", at.x, at.y, go));
            crop.growedStateGo = Hide(Obj("Growed", at.x, at.y, go));
            SpriteOn(crop.plantedStateGo, name + "-planted");
            SpriteOn(crop.growingStateGo, name + "-growing");
            SpriteOn(crop.growedStateGo, name + "-growed");
            crop.audioGrowUp = Clip("grow", 0.5f);
            // The harvest key uses the lowercased class name, such as harvest-wheat for Wheat,
            // while the grow sound is shared by every crop.
            crop.audioHarvest = Clip("harvest-" + typeof(T).Name.ToLower(), 0.5f);
            slot.plant = (Plant)crop;
            return (T)crop;
        }
    }
}
