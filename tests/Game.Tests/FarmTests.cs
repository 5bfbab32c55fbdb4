/*
 * Plays the Planting and Harvest scenes through Commands input and checks the state of the crop
 * components. The helpers wrap that input: Hold presses on a tool, moves it over each point and
 * waits there, Shown turns Commands.Find's ArgumentException into false, and Get reads a component
 * off a named object. Some tests call scene components directly (BeRaked, BePlanted,
 * Lighter.Initiate). This reaches one step without playing the steps before it.
 */
using System;
using System.Linq;
using Host;
using privetia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FarmTests
    {
        private static bool Shown(string name)
        {
            // Commands.Find throws ArgumentException for an absent name, so reaching the return
            // means the object is found.
            try { Commands.Find(name); return true; }
            catch (ArgumentException) { return false; }
        }

        private static T Get<T>(string name) where T : Component { return Commands.Find(name).GetComponent<T>(); }

        /// <summary>Picks the tool up, holds it a while over each point in turn (its Work clip hits), lets go.</summary>
        private static void Hold(string tool, float seconds, params string[] points)
        {
            Commands.Down(Commands.Position(tool));
            foreach (string point in points)
            {
                Commands.Move(Commands.Position(point));
                // The pointer stays down over each point for the whole wait, so every point gets
                // the same time under the tool.
                Play.Wait(seconds);
            }
            Commands.Up();
        }

        /// <summary>
        /// Counts the bunch's wheat objects that are themselves active; the tests read this as the
        /// seedlings still left to plant.
        /// </summary>
        private static int SeedlingsShown() { return Get<BunchOfWheats>("BunchOfWheats").wheats.Count(w => w.activeSelf); }

        [Fact]
        public void PlantingPlayedGrowsAndHarvestsEveryCropThenLoadsHarvest()
        {
            Play.Start("Planting");
            PlayerLoop.RegisterScene("Harvest", () => { });
            // The array is read once at the start; later asserts check State and Interactable on
            // these same components.
            Plant[] crops = Get<Plants>("Plants").plants;
            Play.Wait(0.5f);

            Hold("ToolHoe", 0.6f, "SlotL1", "SlotL2", "SlotL3", "SlotL4");
            // SeedsHolder appears after all four left slots are hoed; the wait fails after one
            // second.
            Play.Until(() => Shown("SeedsHolder"), 1f);
            Hold("SeedsHolder", 4.5f, "SlotL3");
            Commands.Tap("SourceOfWater");
            // ToolRake appearing after the water tap is the cue for the rake step; by then every
            // cabbage is Planted.
            Play.Until(() => Shown("ToolRake"), 10f);
            Assert.All(crops.OfType<Cabbage>(), c => Assert.Equal(Plant.PlantState.Planted, c.State));
            Hold("ToolRake", 0.6f, "SlotR1", "SlotR2", "SlotR3");
            // One drag of WheatForDrag is made for each of the three raked slots.
            foreach (string slot in new[] { "SlotR1", "SlotR2", "SlotR3" })
                Commands.Drag("WheatForDrag", Commands.Position(slot));
            Commands.Tap("Sky");
            // Waits up to 15 s for every crop to become interactable, then requires each one to be
            // Growed.
            Play.Until(() => crops.All(c => c.Interactable), 15f);
            Assert.All(crops, c => Assert.Equal(Plant.PlantState.Growed, c.State));

            foreach (string crop in new[] { "Cabbage1", "Cabbage2", "Pumpkin1", "Pumpkin2" })
            {
                Commands.Tap(crop);
                Commands.Button("WordClose");
                // The 1.2 s wait after each word card gives the harvest of that crop time to
                // finish before the next tap.
                Play.Wait(1.2f);
            }
            // Wheat is left out here because it is harvested later with the reaper.
            Assert.All(crops.Where(c => !(c is Wheat)), c => Assert.True(c.IsHarvested));
            Commands.Tap("Wheat1");
            Commands.Button("WordClose");
            Play.Wait(2.5f);
            // The third argument is a precision of three decimals: after the wheat tap the camera
            // has moved to x = 3.
            Assert.Equal(3f, Camera.main.transform.position.x, 3);
            Commands.Drag("ToolReaper", new Vector2(7f, -3f));
            Play.Until(() => PlayerLoop.CurrentScene == "Harvest", 5f);
            Assert.Contains("sound baicai", Play.Output);
            // Three wheat harvest sounds, one per right slot, split the output into four pieces.
            Assert.Equal(3, Play.Output.Split("sound harvest-wheat").Length - 1);
            Play.NoErrors();
        }

        [Fact]
        public void HoeHitsWorkASlotOnceAndATimedOutHoeSetsEverySlotAndTheStepsGoOn()
        {
            Play.Start("Planting");
            Play.Wait(0.5f);
            // Held 1.5 s over SlotL1, the hoe hits three times, yet only one slot shows its worked
            // object and the hoe stays on screen.
            Hold("ToolHoe", 1.5f, "SlotL1");
            Assert.Equal(3, Play.Output.Split("sound hoe-hit").Length - 1);
            Assert.Equal(1, Get<LandLeft>("LandLeft").slots.Count(s => s.workedStateGo.activeSelf));
            Assert.True(Shown("ToolHoe"));

            // With no further input, up to 31 s pass before SeedsHolder shows; by then every left
            // slot counts as hoed.
            Play.Until(() => Shown("SeedsHolder"), 31f);
            Assert.True(Get<LandLeft>("LandLeft").IsFullHoed);
            Play.NoErrors();
        }

        [Fact]
        public void SeedlingsGoOnlyIntoRakedFreeSlotsAndTheBunchRunsEmpty()
        {
            Play.Start("Planting");
            Play.Wait(0.5f);
            LandRight land = Get<LandRight>("LandRight");
            Wheat[] wheats = land.slots.Select(s => (Wheat)s.plant).ToArray();
            // Raking SlotR1 twice still leaves only one worked slot.
            land.BeRaked(Commands.Position("SlotR1"));
            land.BeRaked(Commands.Position("SlotR1"));
            Assert.Equal(1, land.slots.Count(s => s.workedStateGo.activeSelf));

            // SlotR2 is not raked yet, so this drop plants nothing and all three seedlings remain.
            Commands.Drag("WheatForDrag", Commands.Position("SlotR2"));
            Assert.Equal(Plant.PlantState.None, wheats[1].State);
            Assert.Equal(3, SeedlingsShown());
            Commands.Drag("WheatForDrag", Commands.Position("SlotR1"));
            Assert.Equal(Plant.PlantState.Planted, wheats[0].State);
            Assert.Equal(2, SeedlingsShown());
            // BePlanted returns false for a slot whose wheat is already planted.
            Assert.False(land.BePlanted(Commands.Position("SlotR1")));

            land.BeRaked(Commands.Position("SlotR2"));
            land.BeRaked(Commands.Position("SlotR3"));
            Assert.True(land.IsFullRaked);
            Commands.Drag("WheatForDrag", Commands.Position("SlotR2"));
            Commands.Drag("WheatForDrag", Commands.Position("SlotR3"));
            Assert.Equal(0, SeedlingsShown());
            // A drop at the origin with the bunch already empty changes nothing.
            Commands.Drag("WheatForDrag", new Vector2(0f, 0f));
            Assert.Equal(0, SeedlingsShown());
            Assert.All(wheats, w => Assert.Equal(Plant.PlantState.Planted, w.State));
            Play.NoErrors();
        }

        [Fact]
        public void ALighterGrowsItsGroupReportsOnceAndIsGone()
        {
            Play.Start("Planting");
            Play.Wait(0.5f);
            Plant[] group = Get<Sun>("Sun").plantGroups[0].plants;
            // The first group's plants are put into the ground directly, so the lighter has
            // planted crops to grow.
            foreach (Plant plant in group) plant.BePlant();
            int finished = 0;
            // The lighter is made from the Sun's prefab and aimed at (-6, -2) here, so the test
            // does not need the Sky tap.
            Lighter lighter = UnityEngine.Object.Instantiate(Get<Sun>("Sun").lighterPrefab, new Vector3(-6f, 3f, -1f), Quaternion.identity);
            lighter.Initiate(new Vector2(-6f, -2f), group);
            lighter.OnActionFinish.AddListener(() => finished++);
            lighter.Emit();
            // Unity's overloaded equality makes a destroyed lighter compare equal to null, which
            // ends the wait.
            Play.Until(() => lighter == null, 5f);

            // The finish listener must run exactly once for the whole group.
            Assert.Equal(1, finished);
            Assert.All(group, p => Assert.Equal(Plant.PlantState.Growed, p.State));
            Play.NoErrors();
        }

        [Fact]
        public void HarvestTakesEachCropIntoItsBasketAPlantDroppedFarFliesBack()
        {
            Play.Start("Harvest");
            PlayerLoop.RegisterScene("BeforeKitchen", () => { });
            // The 3.5 s wait lets the scene's opening run before any input.
            Play.Wait(3.5f);
            Vector2 home = Commands.Position("Cabbage");
            // The cabbage is dropped at (-6, 3), away from the baskets. After a second it is back
            // at its starting point and pop-back has played.
            Commands.Drag("Cabbage", new Vector2(-6f, 3f));
            Play.Wait(1f);
            Assert.Equal(home, Commands.Position("Cabbage"));
            Assert.Contains("sound pop-back", Play.Output);

            foreach (string crop in new[] { "Cabbage", "Pumpkin", "Wheat" })
                Commands.Drag(crop, Commands.Position("Basket" + crop));
            // Each crop is dropped on the basket named after it; the wheat basket's Animator then
            // has Full set.
            Assert.True(Get<Animator>("BasketWheat").GetBool("Full"));
            Play.Until(() => PlayerLoop.CurrentScene == "BeforeKitchen", 5f);
            Play.NoErrors();
        }
    }
}
