/*
 * Builds the wool-washing room by wiring scene objects together, then calls Finish. Room goes
 * first and supplies the fade, which the logic object receives at the end. Each index i links
 * three things: the draggable wool stored in machine.wools[i], its hidden clean copy stored in
 * cleanPlate.wools[i], and that wool's references to both plates. The logic is built last because
 * it needs the machine, the plates' transforms and the fade to exist already.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Washing: each dirty wool on the plate dragged into the machine shows on the clean plate; then the fade to MakeWool.</summary>
    public static class WashWoolScene
    {
        public static void Build()
        {
            // The fade is kept here so it can be handed to the logic object further down.
            ShadChangeScene shade = Room();

            GameObject machineObject = Obj("WashMachine", 4f, 0f);
            SpriteOn(machineObject, "wash-machine");
            WashMachine machine = Add<WashMachine>(machineObject);
            machine.animator = machineObject.AddComponent<Animator>();
            machine.moveTo = Add<IMoveTo>(machineObject);

            GameObject dirtyObject = Obj("PlateOfDirtyWool", -4f, -2f);
            SpriteOn(dirtyObject, "plate-dirty");
            PlateOfDirtyWool dirtyPlate = Add<PlateOfDirtyWool>(dirtyObject);
            dirtyPlate.moveTo = Add<IMoveTo>(dirtyObject);
            dirtyPlate.moveTo.time = 1f;
            // The end position lies 8 units left of the plate's start at x -4, on the same y.
            dirtyPlate.endPosition = new Vector2(-12f, -2f);

            GameObject cleanObject = Obj("PlateOfWashedWools", 4f, -4f);
            SpriteOn(cleanObject, "plate-clean");
            PlateOfWashedWools cleanPlate = Add<PlateOfWashedWools>(cleanObject);
            cleanPlate.audioPopOut = Clip("pop-out", 0.3f);

            // Both arrays are sized to match the loop count of 3, so changing the number of wools
            // means changing all three together.
            machine.wools = new Wool[3];
            cleanPlate.wools = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // With x = -5 + i, the wools start at x -5, -4 and -3, all at y -1.5 and parented
                // to the dirty plate.
                Wool wool = DraggedWool<Wool>("Wool" + (i + 1), -5f + i, -1.5f, dirtyObject, machineObject);
                wool.plateOfDirtyWool = dirtyPlate;
                wool.plateOfWashedWools = cleanPlate;
                machine.wools[i] = wool;
                // The clean copies sit at x 3, 4 and 5 and start hidden. Each shares its index
                // with the dirty wool that reveals it.
                cleanPlate.wools[i] = Hide(Obj("CleanWool" + (i + 1), 3f + i, -3.7f, cleanObject));
                SpriteOn(cleanPlate.wools[i], "wool-clean");
            }

            WashWoolLogic logic = Add<WashWoolLogic>(Obj("WashWoolLogic"));
            logic.shadChangeScene = shade;
            logic.washMachine = machine;
            logic.nextSceneName = "MakeWool";
            logic.transformTipStart = dirtyObject.transform;
            logic.transformTipEnd = machineObject.transform;
            logic.audioIntro = Clip("wash-wool-intro", 3f);

            Finish();
        }

        /// <summary>A wool the player drags into the machine, hopping back when dropped short.</summary>
        public static T DraggedWool<T>(string name, float x, float y, GameObject parent, GameObject machine) where T : WoolForDrag
        {
            GameObject go = Obj(name, x, y, parent, -1f);
            SpriteOn(go, "wool");
            Box(go);
            T wool = Add<T>(go);
            wool.parabolicTo = Add<IParabolicTo>(go);
            // The machine's position is read once, at build time, so moving the machine afterwards
            // does not move the drop target.
            wool.targetPosition = machine.transform.position;
            wool.detectRange = 1.5f;
            wool.audioPopBack = Clip("pop-back", 0.3f);
            return wool;
        }

        /// <summary>What both factory rooms hold: camera, hint hand, back button, and the fade over the screen, whose clip event loads the next scene.</summary>
        public static ShadChangeScene Room()
        {
            Camera();
            TipHand();
            BackButton();
            GameObject go = Obj("Shade", 0f, 0f, null, -8f);
            ShadChangeScene shade = Add<ShadChangeScene>(go);
            shade.animator = go.AddComponent<Animator>();
            shade.animator.AddClipEvent("Shad", 1f, "LoadScene");
            return shade;
        }
    }
}
