/*
 * Plays BeforeSheep and FeedSheep through Commands and reads the sheep, heart, rain and bag
 * components. The local Start loads FeedSheep, stubs BeforeFactory and reseeds Random after
 * Play.Start's seed of 1, so each test runs on its own repeatable random sequence. Free waits
 * until a sheep can be picked up, is not busy, is topmost at its position, and has its mouth more
 * than 1.5 units from the other sheep's. Feed and the drags call Free first so the input reaches
 * the intended sheep.
 */
using Host;
using privetia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SheepTests
    {
        [Fact]
        public void BeforeSheepTheFactoryDoorGetsTheDogsAnswerAndTheDoorLoadsFeedSheep()
        {
            Play.Start("BeforeSheep");
            PlayerLoop.RegisterScene("FeedSheep", () => { });
            Play.Wait(4f);
            Assert.Contains("sound dog-go-to-sheep", Play.Output);
            Assert.Equal(Commands.Position("Door"), (Vector2)Commands.Find("TipHand").transform.position);

            Commands.Tap("ClosedFactoryDoor");
            // Output must end with the dog's answer; carriage returns are removed so the compare
            // holds under either newline style.
            Assert.EndsWith("armature Dog plays talk2\nsound dog-no-sheeps (AudioPlayer)\n", Play.Output.Replace("\r", ""));
            Play.Wait(3f);

            Commands.Tap("Door");
            Assert.Equal("FeedSheep", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void FeedSheepGrassWaterBroomAndHouseFillTheHeartTheClipperShearsAndTheWoolsFillTheBag()
        {
            Start(1);
            Play.Wait(4f);
            Commands.Drag("Waterkettle", Commands.Position("WaterBowl"));
            Feed("SheepA");
            Feed("SheepB");
            // Two "plays drink" lines make three pieces, meaning both sheep have drunk.
            Play.Until(() => Play.Output.Split("plays drink").Length == 3);
            for (int i = 0; i < 2; i++)
            {
                // Twice a Shit object appears and is swept with the broom, with a 3 s wait after
                // each sweep.
                Play.Until(() => Object.FindObjectOfType<Shit>() != null);
                Commands.Drag("Broom", Object.FindObjectOfType<Shit>().transform.position);
                Play.Wait(3f);
            }

            Rain rain = Object.FindObjectOfType<Rain>();
            Play.Until(() => rain.IsRaining);
            // The heart is not full before the house step.
            Assert.False(Heart.IsMax);
            foreach (string sheep in new[] { "SheepA", "SheepB" })
            {
                Free(sheep);
                Commands.Drag(sheep, Commands.Position("HouseDoor"));
            }
            // Both sheep go into the house while it rains; the heart must reach its maximum within
            // 3 s.
            Play.Until(() => Heart.IsMax, 3f);

            Play.Until(() => !rain.IsRaining);
            Free("SheepA");
            Commands.Drag("Shaving", Commands.Position("SheepA/Body"));
            // Shearing SheepA alone yields two ShavedWools objects and leaves SheepB Bared as
            // well.
            Play.Until(() => Object.FindObjectsOfType<ShavedWools>().Length == 2, 20f);
            Assert.Equal(SheepInFence.State.Bared, Sheep("SheepB").state);

            Commands.Tap("WoolsA");
            Play.Wait(1f);
            Commands.Button("WordClose");
            Commands.Tap("WoolsB");
            Play.Until(() => PlayerLoop.CurrentScene == "BeforeFactory", 5f);
            Play.NoErrors();
        }

        [Fact]
        public void ASheepEatsOnlyWhenHungryAndDrinksOnlyWhenTheBowlHasWater()
        {
            Start(2);
            Play.Wait(4f);
            Feed("SheepA");
            GameObject grass = Commands.Find("SheepA/Grass");
            Play.Wait(0.6f);
            Assert.False(grass.transform.GetChild(0).gameObject.activeSelf);
            Assert.True(grass.transform.GetChild(1).gameObject.activeSelf);
            Play.Wait(2.5f);
            Assert.False(grass.activeSelf);
            // One feeding brings the fill to 0.125.
            Assert.Equal(0.125f, Fill);

            // The current output length marks where the second feed's lines start.
            int fed = Play.Output.Length;
            Feed("SheepA");
            // A sheep fed again still plays eat once, but the fill stays at 0.125.
            Assert.Contains("SheepA plays eat x1", Play.Output.Substring(fed));
            Play.Wait(3f);
            Assert.Equal(0.125f, Fill);

            // For 20 s with the bowl still empty no sheep drinks and the fill does not change.
            Play.Wait(20f);
            Assert.DoesNotContain("plays drink", Play.Output);
            Assert.Equal(0.125f, Fill);

            Commands.Drag("Waterkettle", Commands.Position("WaterBowl"));
            Play.Until(() => Play.Output.Contains("plays drink"), 30f);
            Play.Wait(2f);
            Assert.True(Fill > 0.125f);
            Play.NoErrors();
        }

        [Fact]
        public void TheClipperScaresTheSheepUntilTheHeartIsFullAndTheBagIsFullAtItsCount()
        {
            Start(3);
            // The heart's maximum is set to 20 right after the scene loads; one feeding stays
            // below it.
            Heart.maxValue = 20;
            Play.Wait(4f);
            Feed("SheepA");
            Play.Wait(2.5f);
            Assert.False(Heart.IsMax);
            Free("SheepA");
            Commands.Drag("Shaving", Commands.Position("SheepA/Body"));
            Play.Wait(1f);
            Assert.DoesNotContain("shaving", Play.Output);
            // The clipper is used before the heart is full, so the sheep runs off angry and no
            // shaving is logged.
            Assert.Contains("plays angry_run", Play.Output);

            Feed("SheepB");
            Play.Until(() => Heart.IsMax, 3f);
            Assert.Equal(1f, Fill);
            Free("SheepB");
            Commands.Drag("Shaving", Commands.Position("SheepB/Body"));
            Play.Until(() => Object.FindObjectsOfType<ShavedWools>().Length == 2, 20f);

            Commands.Tap("WoolsB");
            Commands.Button("WordClose");
            Play.Wait(5f);
            // With only WoolsB tapped the bag is not full and the scene stays; tapping WoolsA then
            // leads to BeforeFactory.
            Assert.False(Object.FindObjectOfType<Bag>().IsFull);
            Assert.Equal("FeedSheep", PlayerLoop.CurrentScene);
            Commands.Tap("WoolsA");
            Play.Until(() => PlayerLoop.CurrentScene == "BeforeFactory", 5f);
            Play.NoErrors();
        }

        private static SheepInFence Sheep(string name) { return Commands.Find(name).GetComponent<SheepInFence>(); }

        private static Heart Heart { get { return Object.FindObjectOfType<Heart>(); } }

        private static float Fill { get { return Commands.Find("HeartFill").GetComponent<Image>().fillAmount; } }

        private static void Start(int seed)
        {
            Play.Start("FeedSheep");
            PlayerLoop.RegisterScene("BeforeFactory", () => { });
            // Reseeding after Play.Start replaces its seed of 1 with this test's own seed.
            Random.InitState(seed);
        }

        /// <summary>Grass from the shed straight to the sheep's mouth, passing no other sheep.</summary>
        private static void Feed(string sheep)
        {
            Free(sheep);
            Commands.Down(Commands.Position("Shed"));
            Commands.Move(Commands.Position(sheep + "/Eat"));
            Commands.Up();
        }

        /// <summary>Waits until the sheep can be picked up, is on top, and has its mouth away from the other one's.</summary>
        private static void Free(string name)
        {
            SheepInFence sheep = Sheep(name);
            SheepInFence other = Sheep(name == "SheepA" ? "SheepB" : "SheepA");
            // ColliderAt must return this sheep's object at its own position, so a press there
            // picks this sheep and not the other.
            Play.Until(() => sheep.Interactabel && !sheep.IsOnEvent && PlayerLoop.ColliderAt(Commands.Position(name)).gameObject == sheep.gameObject
                && Vector2.Distance(sheep.transformEat.position, other.transformEat.position) > 1.5f);
        }
    }
}
