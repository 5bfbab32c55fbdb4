/*
 * Plays BeforeShower and Shower through Commands. Animal pictures are joined to their names by
 * lines, then each animal is brought into the bath, washed with five tools and counted as washed.
 * kinds lists the four animals in the order the selector's Next button steps through them.
 * WashWith turns each tool name into the input that tool needs, NextHint waits for the hint hand
 * and returns its place, and Lines reads the LineRenderers under Matching/Lines.
 */
using Host;
using privetia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShowerTests
    {
        private static readonly string[] kinds = { "Cow", "Elephant", "Horse", "Sheep" };

        [Fact]
        public void TheDogSpeaksThenTheDoorLoadsShower()
        {
            Play.Start("BeforeShower");
            Play.Wait(4f);
            Assert.Contains("sound dog-go-to-shower", Play.Output);

            Commands.Tap("Door");

            Assert.Equal("Shower", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void AWrongPairShowsRedTheRightPairsJoinThenEachAnimalIsWashedAndMenuLoads()
        {
            Play.Start("Shower");
            Play.Wait(2f);
            Commands.Tap("CowPicture");
            Commands.Tap("HorseName");
            // The line at index 1 belongs to the Cow and Horse pair that was just tried; it is red
            // and the picture stays unjoined.
            Assert.Equal(Color.red, Lines()[1].startColor);
            Assert.False(Item("CowPicture").IsConnected);

            foreach (string kind in kinds) Commands.Drag(kind + "Picture", Commands.Position(kind + "Name"));
            // The slice [2..] skips the first two lines, including the red one; each line drawn
            // for the right pairs is green.
            Assert.All(Lines()[2..], line => Assert.Equal(Color.green, line.startColor));
            Play.Wait(0.5f);
            // Half a second after the last pair, the Matching object is gone.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("Matching"));

            for (int i = 0; i < kinds.Length; i++)
            {
                // From the second animal on, Animals opens the selector, which shows OK, and Next
                // moves on before the kind's Select button.
                if (i > 0)
                {
                    Commands.Button("Animals");
                    Assert.NotNull(Commands.Find("Selector/OK"));
                    Commands.Button("Next");
                }
                Commands.Button("Select" + kinds[i]);
                AnimalInBath animal = Animal(kinds[i]);
                Play.Until(() => animal.IsInPosition);
                WashWith(kinds[i], "Shower", "Shampoo", "Brush", "Rag", "Fan");
                Assert.True(animal.Showered && animal.Shampooed && animal.Brushed && animal.Raged && animal.Blowed);
                // The washed check allows up to 31 s after the tools have been used.
                Play.Until(() => animal.IsWashed, 31f);
            }

            Play.Until(() => PlayerLoop.CurrentScene == "Menu", 10f);
            Assert.Contains("sound all-clean", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void APairJoinsOnlyWhenEachIsTheOthersTarget()
        {
            Play.Start("Shower");
            Play.Wait(2f);
            // CowName is given ElephantPicture as its target, so CowPicture and CowName do not
            // join: each must be the other's target. The line's Animator gets Error instead.
            Item("CowName").targetConnectItem = Item("ElephantPicture");
            Commands.Tap("CowPicture");
            Commands.Tap("CowName");
            Assert.False(Item("CowPicture").IsConnected);
            Assert.True(Lines()[1].GetComponent<Animator>().GetBool("Error"));

            Commands.Tap("CowPicture");
            Commands.Tap("ElephantPicture");
            Assert.False(Item("ElephantPicture").IsConnected);
            // Two pictures do not join either, and no new line is left behind.
            Assert.Equal(2, Lines().Length);

            // With CowName's target restored, a drag joins the pair and the cow's moo plays.
            Item("CowName").targetConnectItem = Item("CowPicture");
            Commands.Drag("CowName", Commands.Position("CowPicture"));
            Assert.True(Item("CowPicture").IsConnected && Item("CowName").IsConnected);
            Assert.Contains("sound moo", Play.Output);
        }

        [Fact]
        public void TheHintShowsTheFirstToolInOrderNotYetUsed()
        {
            StartWashing();
            Play.Until(() => Animal("Cow").IsInPosition);
            WashWith("Cow", "Shampoo", "Fan");
            // After Shampoo and Fan the hint points at Shower, the first tool not used yet; after
            // Shower it moves on to Brush.
            Assert.Equal(Commands.Position("Shower"), NextHint());

            WashWith("Cow", "Shower");
            Assert.Equal(Commands.Position("Brush"), NextHint());
        }

        [Fact]
        public void AnAnimalIsWashedOnlyAfterThirtySecondsInPlaceInOneVisit()
        {
            StartWashing();
            AnimalInBath cow = Animal("Cow");
            Play.Until(() => cow.IsInPosition);
            WashWith("Cow", "Shower", "Shampoo", "Brush", "Rag", "Fan");
            // Leaving after 10 s and coming back starts the count again, so 29 s after returning
            // the cow is not yet washed.
            Play.Wait(10f);
            Commands.Button("Animals");
            Commands.Button("Next");
            Commands.Button("SelectElephant");
            Commands.Button("Animals");
            Commands.Button("Previous");
            Commands.Button("SelectCow");
            Play.Until(() => cow.IsInPosition);

            Play.Wait(29f);
            Assert.False(cow.IsWashed);
            // NextAnimal appears only once the cow is washed.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("NextAnimal"));
            Play.Wait(1.1f);
            Assert.True(cow.IsWashed);
            Commands.Button("NextAnimal");
            Play.Until(() => Animal("Elephant").IsInPosition);
        }

        /// <summary>Joins every pair and brings the cow into the bath.</summary>
        private static void StartWashing()
        {
            Play.Start("Shower");
            Play.Wait(2f);
            foreach (string kind in kinds)
            {
                Commands.Tap(kind + "Picture");
                Commands.Tap(kind + "Name");
            }
            Play.Wait(0.5f);
            Commands.Button("SelectCow");
        }

        /// <summary>Uses each tool on the animal in the bath as a player would.</summary>
        private static void WashWith(string kind, params string[] tools)
        {
            foreach (string tool in tools)
            {
                switch (tool)
                {
                    case "Shower":
                        // The shower is tapped on, left running 0.5 s and tapped again.
                        Commands.Tap("Shower");
                        Play.Wait(0.5f);
                        Commands.Tap("Shower");
                        break;
                    case "Fan":
                        // The fan is pressed, moved onto the animal and released there.
                        Commands.Down(Commands.Position("Fan"));
                        Commands.Move(Commands.Position(kind));
                        Commands.Up();
                        break;
                    default:
                        // Every other tool is dragged onto the animal's Liquid child.
                        Commands.Drag(tool, Commands.Position(kind + "/Liquid"));
                        break;
                }
                // Each tool gets 1.5 s before the next one.
                Play.Wait(1.5f);
            }
        }

        /// <summary>Where the hand shows the next hint.</summary>
        private static Vector2 NextHint()
        {
            GameObject hand = TipHand.GetInstance().hand;
            // Waits up to 21 s for the hand object to show, then returns the TipHand's position.
            Play.Until(() => hand.activeSelf, 21f);
            return TipHand.GetInstance().transform.position;
        }

        private static ConnectItem Item(string name) { return Commands.Find(name).GetComponent<ConnectItem>(); }

        private static AnimalInBath Animal(string name) { return Commands.Find(name).GetComponent<AnimalInBath>(); }

        private static LineRenderer[] Lines() { return Commands.Find("Matching/Lines").GetComponentsInChildren<LineRenderer>(); }
    }
}
