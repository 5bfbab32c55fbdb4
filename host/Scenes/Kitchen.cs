/*
 * Builds the kitchen scene from four small helpers: Prop makes a sprite object whose collider, if
 * it has one, starts off; Holder makes a sprite-less one; Flying gives a script its parabola mover
 * and, where the script has them, its appear and disappear clips; Animated adds an Animator with
 * clip events. The logic object comes first so each builder's result can be stored on it. Parts
 * used in two steps are built once and passed on: the rice basket to the mill and the cooker, the
 * furnace and salt to the pot and the pan, and the pan to the pumpkin.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// Making the food: the rice mill and the wheat, the millet card, the cooker with the rice basket
    /// and the kettle, the soup (cabbage leaves, salt, spoon, the pot onto the bowl), the pumpkin cut
    /// with the knife and put in the pan, the stir-fry, salt again, the pan onto the pumpkin bowl;
    /// then DogEating. Each prop waits off screen and flies in for its step; the draggable props are
    /// at z -1, in front of the rest.
    /// </summary>
    public static class KitchenScene
    {
        public static void Build()
        {
            Camera();
            TipHand();
            BackButton();

            MakeFoodLogic logic = Add<MakeFoodLogic>(Obj("MakeFoodLogic"));
            logic.wordPanel = WordPanel();
            logic.wordsMiLi = Words("米", "粒");
            logic.audioWheatToRise = Clip("voice-millet-done", 2f);
            logic.audioSoupOk = Clip("voice-soup-done", 2f);
            logic.audioPumpkinOK = Clip("voice-pumpkin-done", 2f);
            logic.nextSceneName = "DogEating";

            BasketRice basket = Basket();
            logic.riceMachine = RiceMachine(basket);
            logic.cooker = Cooker(basket);
            Furnace furnace = Flying<Furnace>(Prop("Furnace", 0f, -8f));
            furnace.startPosition = new Vector2(0f, -3.5f);
            Salt salt = Salt();
            logic.pot = Pot(furnace, salt);
            logic.pan = Pan(furnace, salt);
            logic.pumpkinForCook = Pumpkin(logic.pan);

            Finish();
        }

        /// <summary>A prop with its sprite; with a size, also a collider left off until its step.</summary>
        private static GameObject Prop(string name, float x, float y, float width = 0f, float height = 0f, GameObject parent = null)
        {
            // Only a top-level prop with a collider gets z -1; children and collider-less props
            // stay at z 0. For example, Prop("Salt", 12, -1, 1, 1.5) lands at z -1 with a 1 by 1.5
            // box switched off, while Prop("Furnace", 0, -8) is at z 0 with no box.
            GameObject go = Obj(name, x, y, parent, width > 0f && parent == null ? -1f : 0f);
            // The sprite is looked up by the object's name, so renaming a prop changes which
            // sprite it asks for.
            SpriteOn(go, name);
            if (width > 0f) Box(go, width, height).enabled = false;
            return go;
        }

        /// <summary>A draggable prop whose look is in its children: its collider, left off until its step.</summary>
        private static GameObject Holder(string name, float x, float y, float width, float height)
        {
            GameObject go = Obj(name, x, y, null, -1f);
            Box(go, width, height).enabled = false;
            return go;
        }

        /// <summary>The prop's script with its own parabola mover, and its sounds in and out.</summary>
        private static T Flying<T>(GameObject go) where T : Component
        {
            IParabolicTo flight = Add<IParabolicTo>(go);
            flight.time = 1f;
            // Every prop made through Flying flies for 1 second with gravity -6; the cabbage
            // leaves are not made through Flying and get their own time.
            flight.gravity = -6f;
            T prop = Add<T>(go);
            // Fields are found by name through reflection, so a script that lacks one of them
            // skips it, while a field of a type that cannot take the value makes SetValue throw.
            foreach (string field in new[] { "parabolicTo", "audioAppear", "audioDisappear" })
            {
                System.Reflection.FieldInfo f = typeof(T).GetField(field);
                // For the audio fields, the clip name is the object name plus the field name
                // without its "audio" prefix, in lower case: on Salt, audioAppear asks Clip for
                // "Salt-appear" and audioDisappear for "Salt-disappear".
                if (f != null) f.SetValue(prop, field == "parabolicTo" ? (object)flight : Clip(go.name + "-" + field.Substring(5).ToLower(), 0.5f));
            }
            return prop;
        }

        /// <summary>
        /// Events come in threes: clip name, time, method name. The i + 2 bound drops an incomplete
        /// trailing group, and times must be float literals, since a boxed double fails the (float)
        /// unboxing cast.
        /// </summary>
        private static Animator Animated(GameObject go, params object[] events)
        {
            Animator animator = go.AddComponent<Animator>();
            for (int i = 0; i + 2 < events.Length; i += 3)
                animator.AddClipEvent((string)events[i], (float)events[i + 1], (string)events[i + 2]);
            return animator;
        }

        private static BasketRice Basket()
        {
            BasketRice basket = Flying<BasketRice>(Prop("BasketRice", -12f, -0.5f, 1.5f, 1.5f));
            basket.animator = Animated(basket.gameObject);
            // The collider fetched here is the disabled box that Prop added.
            basket.collider = basket.GetComponent<Collider2D>();
            // The chained assignment gives the target and detect positions the same point, (0,
            // -0.5).
            basket.targetPosition = basket.detectPosition = new Vector2(0f, -0.5f);
            basket.detectRange = 1.5f;
            basket.disappearPosition = new Vector2(-12f, 4f);
            basket.fallRiceTime = 2f;
            basket.audioPopBack = Clip("basket-pop-back", 0.5f);
            basket.aduioAddRise = Clip("rice-falls", 2f);
            return basket;
        }

        private static RiceMachine RiceMachine(BasketRice basket)
        {
            RiceMachine machine = Flying<RiceMachine>(Prop("RiceMachine", -12f, 1f));
            machine.dragonboneMachine = Armature(machine.gameObject, "newAnimation", 1f);
            // Both mill events lie within the 3-second workingTime: PlayWorkAnimation at 0.1 s and
            // StopWorkAnimation at 2.5 s of the Work clip.
            machine.animator = Animated(machine.gameObject, "Work", 0.1f, "PlayWorkAnimation", "Work", 2.5f, "StopWorkAnimation");
            machine.basketRice = basket;
            // The basket spot is a child two units above the mill's own y, so it goes with the
            // mill from x -12 to its start at (-4, 1).
            machine.transformBasketRice = Prop("BasketInMachine", -12f, 3f, 0f, 0f, machine.gameObject).transform;
            machine.workingTime = 3f;
            machine.startPosition = new Vector2(-4f, 1f);
            machine.voicePutWheatsToMachine = Clip("voice-put-wheat-in-mill", 2f);
            machine.audioRiceMachine = Clip("mill-works", 1f);

            // The wheat's collider is on a sprite-less holder at z -1; the bundle sprite is its
            // child at the same point.
            WheatsForMachine wheats = Flying<WheatsForMachine>(Holder("Wheats", 12f, -2f, 2f, 1.5f));
            wheats.collider = wheats.GetComponent<Collider2D>();
            wheats.wheats = Prop("WheatBundle", 12f, -2f, 0f, 0f, wheats.gameObject);
            // The wheat is carried to (-4, 1.5), half a unit above where the mill comes to rest.
            wheats.targetPosition = new Vector2(-4f, 1.5f);
            wheats.startPosition = new Vector2(4f, -2f);
            wheats.detectRange = 1.5f;
            wheats.audioPopUp = Clip("wheat-pop-up", 0.5f);
            wheats.audioPopBack = Clip("wheat-pop-back", 0.5f);
            machine.wheats = wheats;
            return machine;
        }

        private static Cooker Cooker(BasketRice basket)
        {
            Cooker cooker = Flying<Cooker>(Prop("Cooker", 0f, -8f));
            cooker.animator = Animated(cooker.gameObject);
            cooker.basketRice = basket;
            cooker.startPosition = new Vector2(0f, -2.5f);
            cooker.cookTime = 3f;
            cooker.audioPutRiseAndWater = Clip("voice-put-rice-and-water", 2f);

            Kettle kettle = Flying<Kettle>(Prop("Kettle", 12f, 3f, 1.5f, 1.5f));
            // The water effect runs from 0.2 s to 1.8 s of Fall, inside the 2-second
            // fallWaterTime.
            kettle.animator = Animated(kettle.gameObject, "Fall", 0.2f, "PlayEffectWater", "Fall", 1.8f, "StopEffectWater");
            kettle.collider = kettle.GetComponent<Collider2D>();
            kettle.effectWater = Particles("EffectWater", kettle.gameObject);
            kettle.startPosition = new Vector2(5f, 2f);
            kettle.targetPosition = kettle.detectPosition = new Vector2(1f, 0f);
            kettle.detectRange = 1.5f;
            kettle.fallWaterTime = 2f;
            kettle.audioAddWater = Clip("water-pours", 2f);
            cooker.kettle = kettle;
            return cooker;
        }

        private static Salt Salt()
        {
            // One Salt serves both the soup and the pumpkin; it is built before Pot and Pan
            // because both take it.
            Salt salt = Flying<Salt>(Prop("Salt", 12f, -1f, 1f, 1.5f));
            salt.animator = Animated(salt.gameObject, "Add", 0.3f, "PlayAddSaltEffect", "Add", 1.5f, "StopAddSaltEffect");
            salt.collider = salt.GetComponent<Collider2D>();
            salt.effectSalt = Particles("EffectSalt", salt.gameObject);
            salt.startPosition = new Vector2(5f, 1f);
            salt.targetPosition = new Vector2(1f, 0.5f);
            // Salt lands at (1, 0.5) but is tested half a unit lower, at (1, 0), the point the
            // kettle uses for both.
            salt.detectPosition = new Vector2(1f, 0f);
            salt.detectRange = 1.5f;
            salt.addAnimationTime = 2f;
            salt.audioAddSalt = Clip("salt-shakes", 1f);
            return salt;
        }

        private static Pot Pot(Furnace furnace, Salt salt)
        {
            Pot pot = Flying<Pot>(Prop("Pot", 0f, 8f, 3f, 2f));
            // The pot's only event stops the smoke at 1.5 s of Pour, before the 2-second
            // pourAnimationTime ends.
            pot.animatorPot = Animated(pot.gameObject, "Pour", 1.5f, "StopEffectSmoke");
            pot.animatorLeaf = Animated(Prop("PotLeafFall", 0f, 8.5f, 0f, 0f, pot.gameObject));
            pot.animatorSpoon = Animated(Prop("PotSpoon", 0.5f, 8.5f, 0f, 0f, pot.gameObject));
            pot.collider = pot.GetComponent<Collider2D>();
            pot.furnace = furnace;
            pot.salt = salt;
            pot.leaves = new GameObject[3];
            // Three hidden leaves at x -0.5, 0 and 0.5 from i * 0.5 - 0.5, at y 8.3, 0.3 above the
            // pot's y of 8.
            for (int i = 0; i < pot.leaves.Length; i++) pot.leaves[i] = Hide(Prop("PotLeaf" + (i + 1), i * 0.5f - 0.5f, 8.3f, 0f, 0f, pot.gameObject));
            pot.startPosition = new Vector2(0f, -1.5f);
            // Pot and Pan share the start (0, -1.5) and the target and detect point (4.5, -1), and
            // their bowls both start at (4.5, -3), two units below that point.
            pot.targetPosition = pot.detectPosition = new Vector2(4.5f, -1f);
            pot.detectRange = 1.5f;
            pot.addLeafAnimationTime = 0.5f;
            pot.mixSoupAnimationTime = 2f;
            pot.pourAnimationTime = 2f;
            pot.effectSmoke = Particles("EffectSmoke", pot.gameObject);
            pot.audioPourSoupToBowl = Clip("soup-pours", 1.5f);
            pot.audioPutCabbage = Clip("voice-put-cabbage", 2f);
            pot.audioPutSalt = Clip("voice-put-salt", 2f);
            pot.audioMixUp = Clip("voice-mix-soup", 2f);
            pot.audioToBowl = Clip("voice-soup-to-bowl", 2f);

            CabbageForCook cabbage = Flying<CabbageForCook>(Prop("Cabbage", -12f, -2f, 2f, 2f));
            cabbage.pot = pot;
            cabbage.collider = cabbage.GetComponent<Collider2D>();
            cabbage.cabbageLeaves = new IParabolicTo[3];
            for (int i = 0; i < cabbage.cabbageLeaves.Length; i++)
            {
                // Leaves are spaced 0.3 apart around the cabbage's x of -12, at -12.3, -12 and
                // -11.7; each has its own mover with a 0.8-second flight.
                cabbage.cabbageLeaves[i] = Add<IParabolicTo>(Prop("CabbageLeaf" + (i + 1), -12f + i * 0.3f - 0.3f, -2f, 0f, 0f, cabbage.gameObject));
                cabbage.cabbageLeaves[i].time = 0.8f;
            }
            cabbage.startPosition = new Vector2(-5f, -2f);
            cabbage.targetPosition = new Vector2(0f, -1f);
            cabbage.audioLeafDown = Clip("leaf-falls", 0.5f);
            pot.cabbage = cabbage;

            Spoon spoon = Flying<Spoon>(Prop("Spoon", 12f, 4f, 1f, 2f));
            spoon.pot = pot;
            spoon.animator = Animated(spoon.gameObject);
            spoon.spriteRenderer = spoon.GetComponent<SpriteRenderer>();
            spoon.collider = spoon.GetComponent<Collider2D>();
            spoon.startPosition = new Vector2(5f, 3f);
            spoon.detectPosition = new Vector2(0.5f, -0.5f);
            spoon.detectRange = 1.5f;
            pot.spoon = spoon;

            Bowl bowl = Flying<Bowl>(Prop("Bowl", 12f, -4f));
            bowl.animator = Animated(bowl.gameObject, "Poured", 2f, "StopEffectSmoke");
            bowl.startPosition = new Vector2(4.5f, -3f);
            bowl.effectSmoke = Particles("EffectBowlSmoke", bowl.gameObject);
            pot.bowl = bowl;
            return pot;
        }

        /// <summary>
        /// The pumpkin on the plate: a whole piece (its script off until the cut starts) holding two
        /// halves, each holding two quarters; a stroke across a piece frees its children.
        /// </summary>
        private static PumpkinForCook Pumpkin(Pan pan)
        {
            // The plate rises from y -8 to (-3, -2.5), one unit below the pumpkin's start at (-3,
            // -1.5).
            Plate plate = Flying<Plate>(Prop("Plate", 0f, -8f));
            plate.startPosition = new Vector2(-3f, -2.5f);

            // The knife is made with no size, so it has no collider and z 0.
            GameObject knifeObject = Prop("Knife", 6f, -3.5f);
            Knife knife = Flying<Knife>(knifeObject);
            knife.cutEffect = Prop("CutEffect", 0f, -20f);

            PumpkinForCook pumpkin = Flying<PumpkinForCook>(Holder("Pumpkin", 0f, 8f, 2f, 2f));
            pumpkin.plate = plate;
            pumpkin.knife = knife;
            pumpkin.pan = pan;
            pumpkin.scaleTo = Add<IScaleTo>(pumpkin.gameObject);
            pumpkin.collider = pumpkin.GetComponent<Collider2D>();
            pumpkin.startPosition = new Vector2(-3f, -1.5f);
            pumpkin.targetPosition = new Vector2(0f, -1.5f);
            pumpkin.audioCutPumpkin = Clip("voice-cut-pumpkin", 2f);
            pumpkin.audioPutToPan = Clip("voice-put-pumpkin-in-pan", 2f);

            // Only the whole piece has a zero offset, so it alone starts shown; halves and
            // quarters start hidden.
            PumpkinCutable whole = Piece("PumpkinWhole", pumpkin.gameObject, 0f, 0f, 2f, 2f, Vector2.zero, knife);
            whole.children = new Cutable[] { Half("PumpkinLeft", whole, -1f, knife), Half("PumpkinRight", whole, 1f, knife) };
            pumpkin.pumpkinCutable = whole;
            return pumpkin;
        }

        private static Cutable Half(string name, PumpkinCutable whole, float side, Knife knife)
        {
            // Side is -1 or 1: a half is 1 by 2, centred half a unit to that side, with a cut-off
            // offset of 0.7 the same way; for PumpkinLeft that is centre (-0.5, 8) and offset
            // (-0.7, 0).
            PumpkinCutable half = Piece(name, whole.gameObject, side * 0.5f, 0f, 1f, 2f, new Vector2(side * 0.7f, 0f), knife);
            // Each half splits into 1 by 1 quarters half a unit above and below its centre, with
            // cut-off offsets of 0.3 up and 0.3 down.
            half.children = new Cutable[]
            {
                Piece(name + "Top", half.gameObject, side * 0.5f, 0.5f, 1f, 1f, new Vector2(0f, 0.3f), knife),
                Piece(name + "Bottom", half.gameObject, side * 0.5f, -0.5f, 1f, 1f, new Vector2(0f, -0.3f), knife)
            };
            return half;
        }

        /// <summary>A piece centred at (dx, dy) from the pumpkin's centre, at z 0 behind the pumpkin's own collider.</summary>
        private static PumpkinCutable Piece(string name, GameObject parent, float dx, float dy, float width, float height, Vector2 offset, Knife knife)
        {
            // y is 8 + dy because the pieces take the pumpkin holder's start height of 8; passing
            // width 0 keeps Prop from adding a second, disabled box.
            GameObject go = Prop(name, dx, 8f + dy, 0f, 0f, parent);
            BoxCollider2D box = Box(go, width, height);
            PumpkinCutable piece = Add<PumpkinCutable>(go);
            piece.spriteRenderers = new[] { go.GetComponent<SpriteRenderer>() };
            piece.collider = box;
            piece.moveTo = Add<IMoveTo>(go);
            piece.moveTo.time = 0.3f;
            piece.knife = knife;
            piece.cutOffOffset = offset;
            piece.audioCut = Clip("pumpkin-cut", 0.5f);
            if (offset != Vector2.zero) Hide(go);
            return piece;
        }

        private static Pan Pan(Furnace furnace, Salt salt)
        {
            Pan pan = Flying<Pan>(Prop("Pan", -12f, -1.5f, 3f, 1.5f));
            pan.furnace = furnace;
            pan.salt = salt;
            pan.collider = pan.GetComponent<Collider2D>();
            // The pan's pumpkin starts hidden, 0.3 above the pan, and is the parent of the three
            // pieces made below.
            pan.pumpkin = Hide(Prop("PanPumpkin", -12f, -1.2f, 0f, 0f, pan.gameObject));
            pan.pumpkinAnimator = Animated(pan.pumpkin);
            pan.pumpkins = new PumpkinInPan[3];
            for (int i = 0; i < pan.pumpkins.Length; i++)
            {
                // Pieces sit at x -12.5, -12 and -11.5 across the pan.
                PumpkinInPan piece = Add<PumpkinInPan>(Prop("PanPumpkin" + (i + 1), -12.5f + i * 0.5f, -1.2f, 0f, 0f, pan.pumpkin));
                piece.minAxisXRange = -0.8f;
                piece.maxAxisXRange = 0.8f;
                piece.minFrictionRate = 0.2f;
                // Each piece gets the same x range of -0.8 to 0.8 and a friction rate between 0.2
                // and 0.5.
                piece.maxFrictionRate = 0.5f;
                pan.pumpkins[i] = piece;
            }
            pan.startPosition = new Vector2(0f, -1.5f);
            pan.targetPosition = pan.detectPosition = new Vector2(4.5f, -1f);
            pan.detectRange = 1.5f;
            pan.putPumpkinAnimationTime = 2f;
            pan.audioStirfry = Clip("voice-stir-fry", 2f);
            pan.audioAddSalt = Clip("voice-add-salt", 2f);
            pan.audioAddToBowl = Clip("voice-pumpkin-to-bowl", 2f);

            PumpkinBowl bowl = Flying<PumpkinBowl>(Prop("PumpkinBowl", 12f, -4f));
            bowl.animator = Animated(bowl.gameObject);
            bowl.startPosition = new Vector2(4.5f, -3f);
            pan.pumpkinBowl = bowl;
            return pan;
        }
    }
}
