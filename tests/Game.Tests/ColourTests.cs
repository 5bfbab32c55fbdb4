/*
 * Drives the colour-picking and weaving scenes through the host's player loop and checks what they
 * show, play and store. The first test walks the MakeColor scene from its word cards to the Next
 * button. The other two weave in MakeCloth through Weave, which uses CloseCard to wait for each
 * card's Show flag before pressing that card's close button. DogClothColor's single instance
 * carries state between steps: tests set SelectedColor or ClothColor on it directly before
 * weaving, and the third test checks that ClothColor is read back after Play.Restart.
 */
using System;
using Host;
using privetia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ColourTests
    {
        /// <summary>
        /// After a red weave, or when a stored red is read back at the start, the dog's description
        /// must end with these three slots, all filled with red cloth or red sleeve.
        /// </summary>
        private const string DressedRed = "slot clothes_white=clothes_white:cloth-red slot sleeve1=sleeve:sleeve-red slot sleeve=sleeve:sleeve-red";

        /// <summary>Waits for the card to show, then closes it.</summary>
        private static void CloseCard(string panel, string close)
        {
            Animator card = Commands.Find(panel).GetComponent<Animator>();
            Play.Until(() => card.GetBool("Show"));
            Commands.Button(close);
        }

        /// <summary>The loom's card, handle strokes until the sweater card shows, that card.</summary>
        private static void Weave()
        {
            CloseCard("WordPanelSingle", "WordPanelSingleClose");
            Play.Wait(1.5f);
            // Four left-down and right-down drag pairs on the handle, eight strokes in all, must
            // be enough for the sweater card to show at the end.
            for (int i = 0; i < 4; i++)
            {
                Commands.Drag("Handle", new Vector2(-3f, -2f));
                Commands.Drag("Handle", new Vector2(3f, -2f));
            }
            CloseCard("WordPanel", "WordClose");
        }

        private static void AssertAt(string place, string name)
        {
            // Two objects count as being in the same place when their positions are less than 0.01
            // apart.
            Assert.True(Vector2.Distance(Commands.Position(place), Commands.Position(name)) < 0.01f, name + " is not at " + place);
        }

        [Fact]
        public void MakeColorBottlesGoBackOrTakeTheSlotAndNextTakesTheChosenColourToTheLoom()
        {
            Play.Start("MakeColor");
            // MakeColor opens with six word cards in turn, and the bottles are only used once the
            // select-color sound has played.
            for (int i = 0; i < 6; i++) CloseCard("WordPanel", "WordClose");
            Play.Until(() => Play.Output.Contains("sound select-color"));

            // A drag by (3, -1) misses the slot, so the bottle must go back to its own place. No
            // Next button may exist yet, so Find throws.
            Commands.Drag("BottleBlue", new Vector2(3f, -1f));
            Play.Wait(1f);
            AssertAt("PlaceBlue", "BottleBlue");
            Assert.Throws<ArgumentException>(() => Commands.Find("Next"));

            // Dropping a bottle on the slot picks its colour and brings up Next. A second bottle
            // dropped there sends blue back to its place, takes the slot and tints the dye red.
            Commands.Drag("BottleBlue", Commands.Position("Slot"));
            Assert.Equal(DogClothColor.Color.Blue, DogClothColor.GetInstance().SelectedColor);
            Commands.Find("Next");
            Commands.Drag("BottleRed", Commands.Position("Slot"));
            Play.Wait(1f);
            AssertAt("PlaceBlue", "BottleBlue");
            AssertAt("Slot", "BottleRed");
            Assert.Equal(Color.red, Commands.Find("Dye").GetComponent<SpriteRenderer>().color);

            // A tap only speaks the colour's name: the spoken yellow is the last output line, and
            // the red choice still holds at the loom.
            Commands.Tap("BottleYellow");
            Assert.EndsWith("sound say-yellow (AudioPlayer)", Play.Output.TrimEnd());

            Commands.Button("Next");
            Assert.Equal("MakeCloth", PlayerLoop.CurrentScene);
            // One step after the switch to MakeCloth, the cloth sprite and the left wool show the
            // red chosen in MakeColor.
            PlayerLoop.Step();
            Assert.Equal("sprite cloth-red", PlayerLoop.Describe(Commands.Find("Cloth")));
            Assert.Equal(Color.red, Commands.Find("WoolLeft").GetComponent<SpriteRenderer>().color);
            Play.NoErrors();
        }

        [Fact]
        public void MakeClothWovenWithTheHandleDressesTheDogInTheSelectedColourWithTheFirstWearLine()
        {
            Play.Start("MakeCloth");
            // Red is set after the start, so the weave uses it. DressedRed must show with the
            // first-wear line, and the scene must reach the menu without the second-wear line.
            DogClothColor.GetInstance().SelectedColor = DogClothColor.Color.Red;
            Weave();
            Play.Until(() => Play.Output.Contains("sound dog-first-wear"));

            Assert.EndsWith(DressedRed, PlayerLoop.Describe(Commands.Find("Dog")));
            Play.Until(() => PlayerLoop.CurrentScene == "Menu");
            Assert.DoesNotContain("dog-second-wear", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void TheWornColourIsReadBackAfterARestartDressesTheDogAtItsStartAndGivesTheSecondLine()
        {
            Play.Start("MakeCloth");
            // Red is stored as the worn colour before the restart, so the restarted scene has it
            // to read back.
            DogClothColor.GetInstance().ClothColor = DogClothColor.Color.Red;

            Play.Restart("MakeCloth");
            Assert.Equal(DogClothColor.Color.Red, DogClothColor.GetInstance().ClothColor);
            DogClothColor.GetInstance().SelectedColor = DogClothColor.Color.Blue;
            Weave();
            // Blue is woven, but until the clothes slot shows, the dog still wears the stored red
            // and no cloth-set sound plays. The blue only shows with the second-wear line.
            Play.Until(() => Play.Output.Contains("slot clothes_white shows"));
            Assert.DoesNotContain("sound cloth-set", Play.Output);
            Assert.EndsWith(DressedRed, PlayerLoop.Describe(Commands.Find("Dog")));

            Play.Until(() => Play.Output.Contains("sound dog-second-wear"));
            Assert.Contains("slot clothes_white=clothes_white:cloth-blue", PlayerLoop.Describe(Commands.Find("Dog")));
            Assert.DoesNotContain("dog-first-wear", Play.Output);
            Play.NoErrors();
        }
    }
}
