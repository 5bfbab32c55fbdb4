/*
 * Builds the cloth scene under two root objects: sceneA holds the loom and is shown, while sceneB
 * holds the dog and starts hidden. A ClothComplete, parented to neither root, starts at the loom's
 * cloth and targets a point on the dog, which links the two halves. MakeClothLogic gets both
 * roots, both word panels, the loom, the finished cloth, the dog and its cloth changer.
 */
using DragonBones;
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The loom in the chosen colour: dragging its handle to and fro weaves the cloth; then the
    /// scene swaps to the dog, the cloth flies onto it and the dog wears that colour.
    /// </summary>
    public static class MakeClothScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();
            WordPanel single = WordPanel("WordPanelSingle");
            // Two panels: one named WordPanelSingle and one made with default arguments.
            WordPanel panel = WordPanel();

            GameObject sceneA = Obj("SceneA");
            GameObject sceneB = Hide(Obj("SceneB"));

            ClothMachine machine = Loom(sceneA);
            // DressedDog returns the wearing script and hands the cloth changer back through its
            // out parameter.
            DogWearCloth dog = DressedDog(sceneB, out ChangeDogCloth change);

            // Kept outside both roots at z -2, so it is a child of neither scene root.
            GameObject completeObject = Hide(Obj("ClothComplete", 0f, 0f, null, -2f));
            ClothComplete complete = Add<ClothComplete>(completeObject);
            complete.spCloth = SpriteOn(completeObject, "cloth");
            complete.clothMachine = machine;
            complete.parabolicTo = Add<IParabolicTo>(completeObject);
            complete.moveTo = Add<IMoveTo>(completeObject);
            complete.scaleTo = Add<IScaleTo>(completeObject);
            complete.middlePosition = Vector2.zero;
            complete.transformStart = machine.cloth.transform;
            // The cloth's target is one unit above the dog, at (3, 0) against the dog's (3, -1),
            // and as the dog's child it moves with the dog.
            complete.transformTarget = Obj("ClothTarget", 3f, 0f, dog.gameObject).transform;
            complete.particleAppear = Particles("EffectAppear", completeObject);
            complete.audioAppear = Clip("cloth-appear", 0.5f);
            complete.audioSet = Clip("cloth-set", 0.5f);
            // The loom gets its finished cloth only here, since the cloth needs the loom first.
            machine.clothCompleted = complete;

            MakeClothLogic logic = Add<MakeClothLogic>(Obj("MakeClothLogic"));
            logic.wordPanelSingle = single;
            logic.wordPanel = panel;
            logic.wordZhi = Words("织", "布");
            logic.wordsMaoYi = Words("毛", "衣");
            logic.changeDogCloth = change;
            logic.clothMachine = machine;
            logic.completedCloth = complete;
            logic.dog = dog;
            logic.sceneA = sceneA;
            logic.sceneB = sceneB;
            logic.makeCloth = Clip("make-cloth", 2f);
            logic.audioFirstWear = Clip("dog-first-wear", 3f);
            logic.audioSecondWear = Clip("dog-second-wear", 3f);
            logic.nextSceneName = "Menu";

            Finish();
        }

        /// <summary>
        /// The loom: handle travel (3 units a stroke) lowers the mask and arms by 0.25 a unit, so
        /// about four strokes weave the cloth.
        /// </summary>
        private static ClothMachine Loom(GameObject sceneA)
        {
            // The loom and all its parts are children of sceneA.
            GameObject go = Obj("ClothMachine", 0f, 0.5f, sceneA);
            SpriteOn(go, "loom");
            ClothMachine machine = Add<ClothMachine>(go);
            machine.cloth = Obj("Cloth", 0f, 1f, go);
            machine.spCloth = SpriteOn(machine.cloth, "cloth");
            // Two wool spools sit at x -2.5 and 2.5, two units above the loom.
            machine.wools = new[] { SpriteOn(Obj("WoolLeft", -2.5f, 2.5f, go), "wool"), SpriteOn(Obj("WoolRight", 2.5f, 2.5f, go), "wool") };
            (machine.colorWhite, machine.colorBlack, machine.colorYellow) = (new Color(0.95f, 0.95f, 0.95f), Color.black, Color.yellow);
            (machine.colorBlue, machine.colorRed, machine.colorGray) = (Color.blue, Color.red, Color.gray);
            (machine.spriteClothWhite, machine.spriteClothBlack, machine.spriteClothYellow) = (Sprite("cloth-white"), Sprite("cloth-black"), Sprite("cloth-yellow"));
            (machine.spriteClothBlue, machine.spriteClothRed, machine.spriteClothGray) = (Sprite("cloth-blue"), Sprite("cloth-red"), Sprite("cloth-gray"));

            // Only the handle gets a collider and z -1; its range of -1.5 to 1.5, a 3-unit span,
            // is the same range the arm below uses.
            GameObject handleObject = Obj("Handle", 1.5f, -2.5f, go, -1f);
            SpriteOn(handleObject, "handle");
            Box(handleObject, 1f, 1f);
            ClothMachineHadle handle = Add<ClothMachineHadle>(handleObject);
            (handle.clothMachine, handle.parent, handle.minX, handle.maxX) = (machine, go.transform, -1.5f, 1.5f);
            machine.handle = handle;

            // Mask and arms both span 2.4 units: the mask from y 2 down to -0.4, the arms from 2.5
            // down to 0.1.
            GameObject maskObject = Obj("Mask", 0f, 2.5f, go);
            SpriteOn(maskObject, "mask");
            machine.mask = Add<ClothMachineMask>(maskObject);
            (machine.mask.parent, machine.mask.handle, machine.mask.maxY, machine.mask.minY, machine.mask.moveRatioCrossHandle) = (go.transform, handle, 2f, -0.4f, 0.25f);

            GameObject armsObject = Obj("Arms", 0f, 3f, go);
            SpriteOn(armsObject, "arms");
            ClothMachineArms arms = Add<ClothMachineArms>(armsObject);
            (arms.parent, arms.handle, arms.mask, arms.maxY, arms.minY) = (go.transform, handle, machine.mask, 2.5f, 0.1f);

            GameObject armObject = Obj("Arm", 1.5f, 3f, armsObject);
            SpriteOn(armObject, "arm");
            ClothMachineArm arm = Add<ClothMachineArm>(armObject);
            (arm.parent, arm.handle, arm.minX, arm.maxX) = (armsObject.transform, handle, -1.5f, 1.5f);

            // The button is tied to the arms rather than the handle, with a y range of 0 to -1.
            GameObject buttonObject = Obj("LoomButton", 3f, 0f, go);
            SpriteOn(buttonObject, "loom-button");
            ClothMachineButton button = Add<ClothMachineButton>(buttonObject);
            (button.parent, button.arms, button.maxY, button.minY) = (go.transform, arms, 0f, -1f);
            return machine;
        }

        /// <summary>The dog of sceneB: armature "z" of "dog_z" and the six cloth assets.</summary>
        private static DogWearCloth DressedDog(GameObject sceneB, out ChangeDogCloth change)
        {
            GameObject go = Obj("Dog", 3f, -1f, sceneB);
            // One armature is shared by the wearing script and the cloth changer.
            UnityArmatureComponent armature = Armature(go, "stand", 1f, "talk", 3f);
            DogWearCloth dog = Add<DogWearCloth>(go);
            dog.dragonbone = armature;
            change = Add<ChangeDogCloth>(go);
            change.dragonbone = armature;
            (change.cloth_White, change.cloth_Black, change.cloth_Yellow) = (Cloth("white"), Cloth("black"), Cloth("yellow"));
            (change.cloth_Blue, change.cloth_Red, change.cloth_Gray) = (Cloth("blue"), Cloth("red"), Cloth("gray"));
            return dog;
        }

        private static DogCloth Cloth(string colour)
        {
            // Each call makes a new runtime DogCloth instance holding the colour's cloth and
            // sleeve textures, for example "cloth-red" and "sleeve-red".
            DogCloth cloth = ScriptableObject.CreateInstance<DogCloth>();
            cloth.cloth = Texture("cloth-" + colour);
            cloth.sleeve = Texture("sleeve-" + colour);
            return cloth;
        }
    }
}
