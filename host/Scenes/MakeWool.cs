/*
 * Builds the spinning scene on the room that WashWoolScene.Room makes, whose scene changer goes to
 * the logic together with the machine, a hidden bunch of wool and the next scene name. The dragged
 * wools come from WashWoolScene's helper with the machine object passed in. The logic's tip runs
 * from those wools to the machine.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>Spinning: the wools dragged into the machine, a tap on the bunch it makes, then the fade to MakeColor.</summary>
    public static class MakeWoolScene
    {
        public static void Build()
        {
            ShadChangeScene shade = WashWoolScene.Room();

            GameObject machineObject = Obj("WoolMachine", 3f, 0f);
            SpriteOn(machineObject, "wool-machine");
            WoolMachine machine = Add<WoolMachine>(machineObject);
            machine.animator = machineObject.AddComponent<Animator>();
            machine.wools = WashWoolScene.DraggedWool<WoolsForWoolMachine>("Wools", -4f, -2f, null, machineObject);

            // The bunch starts hidden but already has its collider and clips. A clip event named
            // Get is added at 0.5 on its Get clip.
            GameObject bunchObject = Hide(Obj("BunchOfWools", 3f, -3f));
            SpriteOn(bunchObject, "bunch-of-wools");
            Box(bunchObject, 1.5f, 1.5f);
            BunchOfWools bunch = Add<BunchOfWools>(bunchObject);
            bunch.animator = bunchObject.AddComponent<Animator>();
            bunch.animator.AddClipEvent("Get", 0.5f, "Get");
            bunch.audioPopUp = Clip("bunch-pop-up", 0.3f);
            bunch.audioGet = Clip("bunch-get", 0.5f);

            MakeWoolLogic logic = Add<MakeWoolLogic>(Obj("MakeWoolLogic"));
            logic.shadChangeScene = shade;
            logic.woolMachine = machine;
            logic.bunchOfWools = bunch;
            logic.nextSceneName = "MakeColor";
            logic.audioIntro = Clip("make-wool-intro", 3f);
            logic.transformTipStart = machine.wools.transform;
            logic.transformTipEnd = machineObject.transform;

            Finish();
        }
    }
}
