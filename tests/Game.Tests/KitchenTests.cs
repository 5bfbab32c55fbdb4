/*
 * Plays the BeforeKitchen, Kitchen and DogEating scenes through Commands. The tests check scene
 * changes, the sound and animation lines in Play.Output, and where props end up. In the Kitchen,
 * props become draggable one after another. The local Until waits up to 30 s for a prop's
 * Collider2D to be enabled before dragging it. MakeSoup and CutThePumpkin replay the early part of
 * that chain so later tests can start at the pumpkin.
 */
using Host;
using privetia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class KitchenTests
    {
        [Fact]
        public void TheDogSaysWhereToGoThenATapOnTheDoorLoadsKitchen()
        {
            Play.Start("BeforeKitchen");
            PlayerLoop.RegisterScene("Kitchen", () => { });
            Play.Wait(4f);
            Assert.Contains("armature Dog plays talk2", Play.Output);
            Assert.Contains("sound dog-go-to-kitchen", Play.Output);
            // The hint hand sits on the door; its world position is cast to Vector2 so z is
            // ignored in the compare.
            Assert.Equal(Commands.Position("Door"), (Vector2)Commands.Find("TipHand/Hand").transform.position);

            Commands.Tap("Door");

            Assert.Equal("Kitchen", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void TheKitchenPlayedPropByPropEndsInDogEating()
        {
            Play.Start("Kitchen");
            PlayerLoop.RegisterScene("DogEating", () => { });
            MakeSoup();
            CutThePumpkin();

            Until(() => Dragable("Pumpkin"));
            // The pumpkin pieces go to (-1, 0), then the pan is dragged to (4.5, -1).
            Commands.Drag("Pumpkin", new Vector2(-1f, 0f));
            Until(() => Dragable("Pan"));
            Commands.Drag("Pan", new Vector2(4.5f, -1f));
            Play.Wait(1.5f);
            // After 1.5 s the pan has settled at (0, -1.5), not where it was dropped.
            Assert.Equal(new Vector2(0f, -1.5f), Commands.Position("Pan"));
            // still held when the stir-fry time runs out: the pieces go back with the pan
            Transform piece = Commands.Find("PanPumpkin1").transform;
            // The piece's local x is stored so the test can show later that it returns there.
            float pieceX = piece.localPosition.x;
            Commands.Down(new Vector2(0f, -1.5f));
            Commands.Move(new Vector2(-0.5f, -1.5f));
            // Moving the pressed pointer 0.5 to the left shifts the piece inside the pan.
            Assert.NotEqual(pieceX, piece.localPosition.x);
            // The pointer stays down for 10 s, past the stir-fry time. After release and a second,
            // the piece is back at its stored x within three decimals.
            Play.Wait(10f);
            Commands.Up();
            Play.Wait(1f);
            Assert.Equal(pieceX, piece.localPosition.x, 3);
            Until(() => Dragable("Salt"));
            Commands.Drag("Salt", new Vector2(1f, 0f));
            Until(() => Dragable("Pan"));
            Commands.Drag("Pan", new Vector2(4.5f, -1f));

            // Uses Play.Until's default limit of 60 s.
            Play.Until(() => PlayerLoop.CurrentScene == "DogEating");
            Assert.Contains("sound voice-pumpkin-done", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void TheDogEatsAfterTheWordCardThenMenu()
        {
            Play.Start("DogEating");
            PlayerLoop.RegisterScene("Menu", () => { });
            Play.Wait(3f);
            // Three seconds in, with the word card still open, the dog has not begun eating.
            Assert.DoesNotContain("dog-begin-eat", Play.Output);

            Commands.Button("WordClose");
            Play.Until(() => PlayerLoop.CurrentScene == "Menu");

            // Two "plays eating x1" lines split the output into three pieces.
            Assert.Equal(2, Play.Output.Split("plays eating x1").Length - 1);
            Assert.Contains("sound dog-pumpkin-good", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void ADropCountsOnlyWithinRangeOfItsTargetElseThePropGoesBackAndIsAskedForAgain()
        {
            Play.Start("Kitchen");
            Until(() => Dragable("Wheats"));

            // The two drops differ by only 0.2 in y. At 3.1 the wheats return to (4, -2), stay
            // draggable and the hint hand shows again. At 2.9 the drop counts and the mill works.
            Commands.Drag("Wheats", new Vector2(-4f, 3.1f));
            Play.Wait(2f);
            Assert.Equal(new Vector2(4f, -2f), Commands.Position("Wheats"));
            Assert.Contains("sound wheat-pop-back", Play.Output);
            Assert.True(Dragable("Wheats"));
            Assert.True(Commands.Find("TipHand/Hand").activeInHierarchy);

            Commands.Drag("Wheats", new Vector2(-4f, 2.9f));
            Play.Wait(1f);
            Assert.False(Dragable("Wheats"));
            // Once the drop counts, TipHand is no longer acting.
            Assert.False(TipHand.GetInstance().IsActing);
            Assert.Contains("sound mill-works", Play.Output);
        }

        [Fact]
        public void APumpkinPieceIsCutOnlyByAWholeStrokeAcrossIt()
        {
            Play.Start("Kitchen");
            PumpkinCutable whole = Commands.Find("PumpkinWhole").GetComponent<PumpkinCutable>();
            // Before the soup is done the pumpkin cannot be cut, so this stroke plays no cut
            // sound.
            Stroke(new Vector2(0f, 9.5f), new Vector2(0f, 6.5f));
            Assert.DoesNotContain("pumpkin-cut", Play.Output);

            MakeSoup();
            Until(() => whole.IsCanBeCut);
            // The knife follows the pressed pointer: it is at (-3, -1.5) after the move.
            Commands.Down(new Vector2(-3f, 0f));
            Commands.Move(new Vector2(-3f, -1.5f));
            Assert.Equal(new Vector2(-3f, -1.5f), Commands.Position("Knife"));
            Commands.Up();
            // Releasing halfway down does not cut, so PumpkinLeft is still absent.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("PumpkinLeft"));
            // After a move on to (-3, -3.2), the end of the full stroke, PumpkinLeft exists.
            Commands.Move(new Vector2(-3f, -3.2f));
            Assert.NotNull(Commands.Find("PumpkinLeft"));

            Play.Wait(1f);
            Stroke(new Vector2(-5.2f, -1.5f), new Vector2(-3f, -1.5f));
            // The right-half stroke stops at x = -1.8, short of the -0.8 that CutThePumpkin uses.
            // Two cut sounds play, but IsCutDone stays false until the pointer reaches -0.8.
            Stroke(new Vector2(-3f, -1.5f), new Vector2(-1.8f, -1.5f));
            Assert.Equal(2, Play.Output.Split("sound pumpkin-cut").Length - 1);
            Assert.False(whole.IsCutDone);
            Commands.Move(new Vector2(-0.8f, -1.5f));
            Assert.True(whole.IsCutDone);
        }

        /// <summary>Presses at one point, moves to the other and releases there.</summary>
        private static void Stroke(Vector2 from, Vector2 to)
        {
            Commands.Down(from);
            // The midpoint move makes the pointer pass through the middle of the stroke instead of
            // jumping between the two ends.
            Commands.Move(Vector2.Lerp(from, to, 0.5f));
            Commands.Move(to);
            Commands.Up();
        }

        private static bool Dragable(string name)
        {
            // A prop counts as draggable while its Collider2D is enabled.
            return Commands.Find(name).GetComponent<Collider2D>().enabled;
        }

        private static void Until(System.Func<bool> condition) { Play.Until(condition, 30f); }

        /// <summary>Plays from the rice mill to the soup poured into the bowl.</summary>
        private static void MakeSoup()
        {
            Until(() => Dragable("Wheats"));
            // Dropping the wheats at (-4, 1.5) runs the mill, which brings up the word panel
            // waited for next.
            Commands.Drag("Wheats", new Vector2(-4f, 1.5f));
            Until(() => Commands.Find("WordPanel").GetComponent<Animator>().GetBool("Show"));
            Commands.Button("WordClose");
            foreach (string prop in new[] { "BasketRice", "Kettle" })
            {
                Until(() => Dragable(prop));
                Commands.Drag(prop, new Vector2(0.5f, -0.5f));
            }
            Until(() => Dragable("Cabbage"));
            // Cabbage is dropped three times at the same point.
            for (int i = 0; i < 3; i++) Commands.Drag("Cabbage", new Vector2(0f, -1f));
            foreach (string prop in new[] { "Salt", "Spoon" })
            {
                Until(() => Dragable(prop));
                Commands.Drag(prop, new Vector2(0.5f, -0.5f));
            }
            Until(() => Dragable("Pot"));
            Commands.Drag("Pot", new Vector2(4.5f, -1f));
        }

        /// <summary>Strokes across the whole pumpkin, then across each half.</summary>
        private static void CutThePumpkin()
        {
            Until(() => Commands.Find("PumpkinWhole").GetComponent<PumpkinCutable>().IsCanBeCut);
            // The vertical stroke from (-3, 0) to (-3, -3.2) splits the whole pumpkin; the 1 s
            // wait comes before each half is stroked.
            Stroke(new Vector2(-3f, 0f), new Vector2(-3f, -3.2f));
            Play.Wait(1f);
            Stroke(new Vector2(-5.2f, -1.5f), new Vector2(-3f, -1.5f));
            Stroke(new Vector2(-3f, -1.5f), new Vector2(-0.8f, -1.5f));
        }
    }
}
