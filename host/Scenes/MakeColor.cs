/*
 * Builds the dye scene's objects and wires them together: a word panel, a machine with a dye
 * sprite and a slot, a box made below its start position, a logic object with a hidden Next
 * button, and one bottle for each row of the colour table. The box, the machine and the logic all
 * refer to the same bottles. The arrays are allocated before the loop, so the loop fills arrays
 * the others already hold. Finish is called only after every object exists.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The dye machine: the box brings out the six bottles with their word cards, then a bottle
    /// dragged onto the machine's slot picks the cloth colour and shows the Next button.
    /// </summary>
    public static class MakeColorScene
    {
        /// <summary>
        /// One row per bottle, in the order the box lays them out. Each row gives the name used for
        /// object, sprite and sound keys, the cloth colour it selects, the tint stored on the
        /// bottle, and the first part of its word card. Adding a row adds a bottle, an in-box
        /// sprite and a place, with no other change.
        /// </summary>
        private static readonly (string name, DogClothColor.Color type, Color color, string word)[] colours =
        {
            ("Red", DogClothColor.Color.Red, Color.red, "红"),
            ("Yellow", DogClothColor.Color.Yellow, Color.yellow, "黄"),
            ("Blue", DogClothColor.Color.Blue, Color.blue, "蓝"),
            ("White", DogClothColor.Color.White, new Color(0.95f, 0.95f, 0.95f), "白"),
            ("Black", DogClothColor.Color.Black, Color.black, "黑"),
            ("Gray", DogClothColor.Color.Gray, Color.gray, "灰"),
        };

        public static void Build()
        {
            Camera();
            BackButton();
            WordPanel panel = WordPanel();

            GameObject machineObject = Obj("ColorMachine", 5.5f, 0.5f);
            SpriteOn(machineObject, "color-machine");
            ColorMachine machine = Add<ColorMachine>(machineObject);
            machine.spDye = SpriteOn(Obj("Dye", 5.5f, 2f, machineObject), "dye");
            // The Slot child is handed to the machine as the transform bottles are set at; it is
            // 1.5 lower than the machine.
            machine.transformBottleSet = Obj("Slot", 5.5f, -1f, machineObject).transform;

            GameObject boxObject = Obj("ColorBox", 0f, -8f);
            SpriteOn(boxObject, "color-box");
            ColorBox box = Add<ColorBox>(boxObject);
            box.moveTo = Add<IMoveTo>(boxObject);
            box.wordPanel = panel;
            // The box object is made at y -8, but its start position is y -3.5. Its mover sits on
            // the same object.
            box.startPosition = new Vector2(0f, -3.5f);
            box.audioPopUp = Clip("box-pop", 0.5f);

            MakeColorLogic logic = Add<MakeColorLogic>(Obj("MakeColorLogic"));
            logic.colorBox = box;
            logic.colorMachine = machine;
            logic.buttonNextScene = Button("Next", logic.LoadNextScene, null, 7.5f, -4f);
            Hide(logic.buttonNextScene.gameObject);
            logic.audioIntro = Clip("make-color-intro", 3f);
            logic.audioSelectColor = Clip("select-color", 2f);
            logic.nextSceneName = "MakeCloth";

            int count = colours.Length;
            box.colorBottles = new ColorBottle[count];
            box.bottlesInBox = new GameObject[count];
            box.bottlePositions = new Transform[count];
            // The machine gets the box's array itself, not a copy, so the bottles the loop stores
            // into it are seen by both.
            machine.colorBottles = box.colorBottles;
            for (int i = 0; i < count; i++)
            {
                var c = colours[i];
                // Places are 2 apart from -7.5, so i = 0 gives -7.5 and i = 5 gives 2.5. The
                // in-box sprites run 1 apart, from -2.5 to 2.5.
                float x = -7.5f + i * 2f;
                SpriteOn(box.bottlesInBox[i] = Obj("InBox" + c.name, -2.5f + i, -8f, boxObject), "bottle-" + c.name.ToLower());
                box.bottlePositions[i] = Obj("Place" + c.name, x, -1f).transform;
                box.colorBottles[i] = Bottle(c.name, c.type, c.color, Words(c.word, "色"), logic, machine);
            }

            Finish();
        }

        /// <summary>A bottle, off screen under the box until it comes out: body, lid and movers.</summary>
        private static ColorBottle Bottle(string colour, DogClothColor.Color type, Color color, WordPanel.Words words, MakeColorLogic logic, ColorMachine machine)
        {
            string name = "Bottle" + colour;
            GameObject go = Obj(name, 0f, -8f, null, -1f);
            Box(go, 1f, 1.6f);
            ColorBottle bottle = Add<ColorBottle>(go);
            bottle.makeColorLogic = logic;
            bottle.colorMachine = machine;
            bottle.spBody = SpriteOn(go, "bottle-" + colour.ToLower());
            // The lid is a child of the bottle, 0.9 above the body's y of -8.
            bottle.lid = Obj(name + "Lid", 0f, -7.1f, go, -1f);
            bottle.spLid = SpriteOn(bottle.lid, "lid");
            bottle.parabolicTo = Add<IParabolicTo>(go);
            bottle.parabolicTo.gravity = -20f;
            bottle.moveTo = Add<IMoveTo>(go);
            bottle.scaleTo = Add<IScaleTo>(go);
            bottle.colorType = type;
            bottle.color = color;
            bottle.wordsColor = words;
            // A set bottle uses sorting order 10 and any other bottle uses 1. The normal order is
            // applied now, so every bottle starts at 1.
            bottle.setRange = 1.5f;
            bottle.setOrder = 10;
            bottle.normalOrder = 1;
            bottle.SetSortingOrder(bottle.normalOrder);
            bottle.audioColor = Clip("say-" + colour.ToLower(), 1f);
            bottle.audioSet = Clip("bottle-set", 0.5f);
            return bottle;
        }
    }
}
