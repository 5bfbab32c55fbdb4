/*
 * Builds the shower scene: five tools around a bath rect, a carousel of animal buttons, four bath
 * animals, a dog and a matching board. AnimalShowerLogic holds the UI, selector, dog and board.
 * The selector's arrays are allocated before the animals are made and stored into them, and the
 * shower, shampoo and fan receive the selector once it exists. CarouselSlide gives the carousel's
 * clip events a way to show and hide the selector panel.
 */
using System.Collections.Generic;
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The shower: first each animal picture is joined to its name on the matching board, then the
    /// carousel brings the animals one by one into the bath to be showered, shampooed, brushed,
    /// wiped and blown dry; when all are washed the dog comes and the scene goes on to Menu.
    /// </summary>
    public static class ShowerScene
    {
        /// <summary>
        /// Index i of kinds and calls belongs to one animal: object names, sprite keys and the cry
        /// clip all come from the same i. The two arrays must keep the same length and order.
        /// </summary>
        private static readonly string[] kinds = { "Cow", "Elephant", "Horse", "Sheep" };
        private static readonly string[] calls = { "moo", "trumpet", "neigh", "baa" };

        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            // The tools, in front of the bath and behind the matching board.
            GameObject showerObject = Obj("Shower", 0f, 3.5f, null, 1f);
            SpriteOn(showerObject, "shower");
            Box(showerObject, 2f, 1.5f);
            Shower shower = Add<Shower>(showerObject);
            shower.effectShower = Particles("EffectShower", showerObject);
            shower.audioShower = Clip("shower-water", 2f);
            shower.foamDecreaseRate = 3f;
            shower.liquidDecreaseRate = 3f;
            shower.waterIncreaseRate = 5f;

            // The bath spans x -3 to 3 and y -3 to 2, which holds the walk-in spot (0, -1). The
            // shampoo and the fan both use it as their valid rect.
            Rect bath = new Rect(-3f, -3f, 6f, 5f);
            GameObject shampooObject = Obj("Shampoo", -7f, -3f, null, 1f);
            Box(shampooObject, 1f, 1.5f);
            Shampoo shampoo = Add<Shampoo>(shampooObject);
            shampoo.spriteRendererBottle = SpriteOn(shampooObject, "shampoo");
            shampoo.spriteRendererHead = SpriteOn(Obj("Head", -7f, -2.2f, shampooObject, 1f), "shampoo-head");
            shampoo.parabolicTo = Add<IParabolicTo>(shampooObject);
            shampoo.effectLiquid = Particles("EffectLiquid", shampooObject);
            // While dragged, the head is one order above the bottle, 21 over 20.
            shampoo.dragSortingOrderBottle = 20;
            shampoo.dragSortingOrderHead = 21;
            shampoo.validRect = bath;
            shampoo.emitCount = 20;
            shampoo.liquidIncreasePerTime = 20f;
            shampoo.audioSpray = Clip("spray", 0.5f);
            shampoo.animator = shampooObject.AddComponent<Animator>();
            // The animator starts off. Its Put clip calls PlayAudioSpray at 0.2, Emit at 0.6 and
            // OnPutAnimationFinish at 1.2, in that order.
            shampoo.animator.enabled = false;
            shampoo.animator.AddClipEvent("Put", 0.2f, "PlayAudioSpray");
            shampoo.animator.AddClipEvent("Put", 0.6f, "Emit");
            shampoo.animator.AddClipEvent("Put", 1.2f, "OnPutAnimationFinish");

            GameObject brushObject = Obj("Brush", -5f, -4f, null, 1f);
            Box(brushObject, 1.5f, 0.8f);
            // Unity sends 2D collision and trigger messages only when at least one of the two
            // colliders has a Rigidbody2D, and the patches get none here.
            brushObject.AddComponent<Rigidbody2D>();
            Brush brush = Add<Brush>(brushObject);
            brush.spriteRendererNormal = SpriteOn(Obj("BrushNormal", -5f, -4f, brushObject, 1f), "brush");
            brush.spriteRendererDraged = SpriteOn(Obj("BrushDragged", -5f, -4f, brushObject, 1f), "brush-wet");
            // The wet brush sprite starts off, so only the normal sprite shows at first.
            brush.spriteRendererDraged.enabled = false;
            brush.parabolicTo = Add<IParabolicTo>(brushObject);
            brush.liquidDecreaseNumberPerTime = 5f;
            brush.audioBrush = Clip("brush", 0.3f);

            GameObject ragObject = Obj("Rag", 5f, -4f, null, 1f);
            Rag rag = Add<Rag>(ragObject);
            rag.collider = Box(ragObject, 1.5f, 1f);
            ragObject.AddComponent<Rigidbody2D>();
            rag.spriteRenderer = SpriteOn(ragObject, "rag");
            rag.parabolicTo = Add<IParabolicTo>(ragObject);
            rag.dragSortingOrder = 20;
            rag.foamsDecreaseNumberPerTime = 5f;
            rag.waterDecreaseNumberPerTime = 5f;
            rag.liquidDecreaseNumberPerTime = 5f;
            rag.audioRag = Clip("rag", 0.3f);

            GameObject fanObject = Obj("Fan", 7f, -3f, null, 1f);
            Box(fanObject, 1.5f, 1.5f);
            Fan fan = Add<Fan>(fanObject);
            fan.animator = fanObject.AddComponent<Animator>();
            fan.parabolicTo = Add<IParabolicTo>(fanObject);
            fan.lowOrdered = Obj("FanLow", 7f, -3f, fanObject, 1f);
            SpriteOn(fan.lowOrdered, "fan");
            // Of the two fan sprites, the low one shows and the front one starts hidden. The wind
            // zone below also starts hidden.
            fan.highOrdered = Hide(Obj("FanHigh", 7f, -3f, fanObject, 1f));
            SpriteOn(fan.highOrdered, "fan-front");
            fan.effectBlow = Particles("EffectBlow", fanObject);
            fan.windZone = Hide(Obj("Wind", 7f, -3f, fanObject)).AddComponent<WindZone>();
            fan.windZoneMain = 1f;
            fan.validRect = bath;
            fan.decreaseWaterRate = 5f;
            fan.decreaseFoamRate = 5f;
            fan.sourceOfBlow = fanObject.AddComponent<AudioSource>();
            // The blow sound loops on its own AudioSource.
            fan.sourceOfBlow.clip = Clip("blow", 2f);
            fan.sourceOfBlow.loop = true;

            // The carousel: it pops up with one animal shown at a time, picked to walk into the bath.
            GameObject carousel = Obj("Carousel", -6f, 3f);
            AnimalShowerUI ui = Add<AnimalShowerUI>(carousel);
            ui.animator = carousel.AddComponent<Animator>();
            ui.audioPopUp = Clip("pop-up", 0.3f);
            ui.audioPopBack = Clip("pop-back", 0.3f);
            // The selector panel starts hidden. The Pop clip's event at 0 shows it through
            // CarouselSlide. On Pop=false the pop back sound plays at 0 and the panel hides at
            // 0.3.
            GameObject panel = Hide(Obj("Selector", -6f, 3f, carousel));
            carousel.AddComponent<CarouselSlide>().panel = panel;
            ui.animator.AddClipEvent("Pop", 0f, "SlideIn");
            ui.animator.AddClipEvent("Pop", 0f, "PlayAudioEffectPopUp");
            ui.animator.AddClipEvent("Pop=false", 0f, "PlayAudioEffectPopBack");
            ui.animator.AddClipEvent("Pop=false", 0.3f, "SlideOut");
            AnimalSelect selector = Add<AnimalSelect>(panel);
            selector.animalShowerUI = ui;
            selector.animals = new AnimalInBath[kinds.Length];
            selector.animalsInSelector = new GameObject[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
            {
                // A fresh copy for each pass is needed because the lambda would otherwise capture
                // the single loop variable, and every button, run later, would pass 4.
                int index = i;
                // All four select buttons sit at the same point, (-6, 3).
                selector.animalsInSelector[i] = Button("Select" + kinds[i], () => selector.OnAnimalSelect(index), panel, -6f, 3f).gameObject;
            }
            // Previous starts hidden and Next is shown, with the OK image between them at x -5.5.
            selector.buttonPrevious = Hide(Button("Previous", selector.Previous, panel, -7.5f, 3f).gameObject);
            selector.buttonNext = Button("Next", selector.Next, panel, -4.5f, 3f).gameObject;
            selector.imageOK = Image("OK", panel, -5.5f, 2.5f).gameObject;
            selector.imageOK.GetComponent<UnityEngine.UI.Image>().sprite = Sprite("ok");
            shower.animalSelect = selector;
            shampoo.animalSelect = selector;
            fan.animalSelect = selector;

            GameObject controls = Obj("Controls");
            Button("Animals", ui.Switch, controls, -8f, 2f);
            ButtonNextAnimal nextAnimal = Add<ButtonNextAnimal>(controls);
            nextAnimal.selector = selector;
            nextAnimal.btnNextAnimal = Button("NextAnimal", nextAnimal.OnButtonNextDown, controls, 7.5f, 3f).gameObject;

            // Each animal is stored at its kinds index, so select button i and animal i refer to
            // the same animal.
            for (int i = 0; i < kinds.Length; i++)
                selector.animals[i] = BathAnimal(i, shower, shampoo, brush, rag, fan);

            GameObject dogObject = Obj("DogInBath", -12f, -1f, null, 2f);
            DogInBath dog = Add<DogInBath>(dogObject);
            dog.dragonbone = Armature(dogObject, "happy", 1f);
            dog.moveTo = Add<IMoveTo>(dogObject);
            dog.moveTo.time = 2f;
            // The dog starts at x -12, the same point as the animals, and moves to (-3, -1) over a
            // time of 2.
            dog.targetPosition = new Vector2(-3f, -1f);

            AnimalShowerLogic logic = Add<AnimalShowerLogic>(Obj("AnimalShowerLogic"));
            logic.ui = ui;
            logic.selector = selector;
            logic.dog = dog;
            // The board's mask object comes back through the out parameter into the logic's
            // raycastMask field.
            logic.animalConnect = MatchingBoard(out logic.raycastMask);
            logic.audioConnect = Clip("join-the-animals", 3f);
            logic.audioWash = Clip("wash-the-animals", 3f);
            logic.audioComplete = Clip("all-clean", 3f);
            logic.nextSceneName = "Menu";

            Finish();
        }

        /// <summary>
        /// The matching board: a mask over the bath with each animal's picture on the left and its
        /// name on the right, shuffled into the slots, and the lines drawn between them.
        /// </summary>
        private static AnimalConnect MatchingBoard(out GameObject mask)
        {
            mask = Obj("Matching");
            // The mask's collider is 18 by 10.
            Box(mask, 18f, 10f);
            AnimalConnect connect = Add<AnimalConnect>(mask);
            connect.audioRight = Clip("right", 0.5f);
            connect.audioError = Clip("wrong", 0.5f);
            connect.animalSlots = new Transform[kinds.Length];
            connect.nameSlots = new Transform[kinds.Length];

            GameObject lines = Obj("Lines", 0f, 0f, mask, -0.5f);
            GameObject lineObject = Obj("Line", 0f, 0f, lines, -0.5f);
            Line line = Add<Line>(lineObject);
            line.lineRenderer = lineObject.AddComponent<LineRenderer>();
            line.animator = lineObject.AddComponent<Animator>();
            DrawLine drawLine = Add<DrawLine>(mask);
            // The single Line built above is handed to DrawLine as its prefab, and Lines is the
            // parent it is given.
            drawLine.linePrefab = line;
            drawLine.linsParent = lines.transform;
            drawLine.minPositionDistance = 0.1f;
            connect.drawLine = drawLine;

            for (int i = 0; i < kinds.Length; i++)
            {
                // Rows go down 2 at a time, so y is 3, 1, -1 and -3 for i = 0 to 3. Pictures sit
                // at x -4 and names at x 4.
                float y = 3f - 2f * i;
                connect.animalSlots[i] = Obj("AnimalSlot" + (i + 1), -4f, y, mask).transform;
                connect.nameSlots[i] = Obj("NameSlot" + (i + 1), 4f, y, mask).transform;
                ConnectItem picture = Item(kinds[i] + "Picture", ConnectItem.Type.This, 1f, connect);
                // The picture's point is 1 to its right and the name's point is 1 to its left, so
                // each faces the other column.
                ConnectItem name = Item(kinds[i] + "Name", ConnectItem.Type.That, -1f, connect);
                picture.targetConnectItem = name;
                name.targetConnectItem = picture;
                // One clip from calls[i] is shared by both items of the pair.
                picture.audioAnimal = name.audioAnimal = Clip(calls[i], 1f);
                connect.animals.Add(picture);
                connect.names.Add(name);
            }
            return connect;
        }

        /// <summary>
        /// Makes one board item under the board at the origin. Its sprite key is the lowercased
        /// name, such as cowpicture for CowPicture.
        /// </summary>
        private static ConnectItem Item(string name, ConnectItem.Type type, float pointSide, AnimalConnect connect)
        {
            GameObject go = Obj(name, 0f, 0f, connect.gameObject, -1f);
            SpriteOn(go, name.ToLowerInvariant());
            Box(go, 1.6f, 1.6f);
            ConnectItem item = Add<ConnectItem>(go);
            item.type = type;
            item.animator = go.AddComponent<Animator>();
            item.animalConnect = connect;
            item.connectPoint = Obj("Point", pointSide, 0f, go, -1f).transform;
            return item;
        }

        /// <summary>
        /// An animal waiting left of the screen, with a shampoo, a water and a foam patch on it that
        /// the brush and the rag go through.
        /// </summary>
        private static AnimalInBath BathAnimal(int i, Shower shower, Shampoo shampoo, Brush brush, Rag rag, Fan fan)
        {
            GameObject go = Obj(kinds[i], -12f, -1f, null, 2f);
            Box(go, 4f, 3f);
            // Indexes 0 to 2 give Cow, Elephant and Horse. Any other index gives SheepInBath,
            // which for the four kinds is only 3.
            AnimalInBath made = i switch { 0 => Add<CowInBath>(go), 1 => Add<ElephantInBath>(go), 2 => Add<HorseInBath>(go), _ => Add<SheepInBath>(go) };
            dynamic animal = made;
            // Only the second name passed differs: "2" for the elephant (i = 1) and "6" for the
            // others.
            animal.dragonbone = Armature(go, "1", 1f, i == 1 ? "2" : "6", 1f, "3", 1.5f, "7", 1f);
            animal.moveTo = Add<IMoveTo>(go);
            animal.walkInPosition = new Vector2(0f, -1f);
            animal.walkOutPosition = new Vector2(12f, -1f);
            // The animal walks in to (0, -1) and out to (12, -1), at speed 4.
            animal.moveSpeed = 4f;
            animal.shower = shower;
            animal.shampoo = shampoo;
            animal.brush = brush;
            animal.rag = rag;
            animal.fan = fan;

            // Three patches sit on each animal: foam at the centre, water 1.2 to the right and
            // liquid 1.2 to the left.
            ParticleCountCtrl foam = Patch("Foam", go, 0f);
            ParticleCountCtrl water = Patch("Water", go, 1.2f);
            ParticleCountCtrl liquid = Patch("Liquid", go, -1.2f);
            animal.foams = new[] { foam };
            animal.waters = new[] { water };
            animal.liquids = new[] { liquid };

            // Each patch gets a component that knows the animal and the rag. The liquid one also
            // knows the brush and the foam patch, with foamIncreaseNumberPerTime 5.
            Foam foamTrigger = Add<Foam>(foam.gameObject);
            foamTrigger.animalTarget = animal;
            foamTrigger.rag = rag;
            foamTrigger.particleCountCtrl = foam;
            Water waterTrigger = Add<Water>(water.gameObject);
            waterTrigger.animalTarget = animal;
            waterTrigger.rag = rag;
            waterTrigger.particleCountCtrl = water;
            Liquid liquidTrigger = Add<Liquid>(liquid.gameObject);
            liquidTrigger.animalTarget = animal;
            liquidTrigger.rag = rag;
            liquidTrigger.brush = brush;
            liquidTrigger.particleCountCtrl = liquid;
            liquidTrigger.bindFoam = foam;
            liquidTrigger.foamIncreaseNumberPerTime = 5f;
            return animal;
        }

        /// <summary>
        /// Makes a child patch offset by dx on x and 0.1 on z from the animal. Its particle system
        /// is played at once with an emission rate of 0, so it emits nothing by rate, and
        /// maxFoamCount is 30 for every patch.
        /// </summary>
        private static ParticleCountCtrl Patch(string name, GameObject animal, float dx)
        {
            Vector3 at = animal.transform.position;
            GameObject go = Obj(name, at.x + dx, at.y, animal, at.z + 0.1f);
            Box(go, 0.8f, 0.8f, true);
            ParticleCountCtrl count = Add<ParticleCountCtrl>(go);
            count.particleSystem = go.AddComponent<ParticleSystem>();
            count.particleSystem.rate = 0f;
            count.particleSystem.Play();
            count.maxFoamCount = 30;
            return count;
        }
    }

    /// <summary>
    /// Stands in for the pop clips' tracks, which show the carousel's panel as it pops up and hide
    /// it once it has popped back; the clip events call these.
    /// </summary>
    public class CarouselSlide : MonoBehaviour
    {
        /// <summary>
        /// The selector panel is assigned by ShowerScene.
        /// </summary>
        public GameObject panel;

        /// <summary>
        /// Called by name from the Pop clip's event at time 0.
        /// </summary>
        private void SlideIn() { panel.SetActive(true); }

        /// <summary>
        /// Called by name from the Pop=false clip's event at 0.3.
        /// </summary>
        private void SlideOut() { panel.SetActive(false); }
    }
}
