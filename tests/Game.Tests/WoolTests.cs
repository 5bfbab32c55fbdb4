/*
 * Plays BeforeFactory, WashWool and MakeWool through Commands, registering each following scene
 * with an empty action. In WashWool, three dirty wools become clean ones while the machine opens
 * and closes and the dirty plate leaves. In MakeWool, the poured wools make a bunch whose tap
 * leads on to MakeColor. The last test checks small time steps to show that the bunch sound, the
 * shade and the scene change come only after fixed delays following the tap.
 */
using Host;
using privetia;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WoolTests
    {
        [Fact]
        public void BeforeFactoryTheDogTellsTheWayAndTheDoorLoadsWashWool()
        {
            Play.Start("BeforeFactory");
            PlayerLoop.RegisterScene("WashWool", () => { });
            Play.Wait(4f);
            Assert.Contains("sound dog-go-to-factory", Play.Output);
            Assert.Contains("armature Dog plays stand", Play.Output);

            Commands.Tap("Door");

            Assert.Equal("WashWool", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void WashWoolEachWoolDraggedInShowsCleanThenTheShadeFadesToMakeWool()
        {
            Play.Start("WashWool");
            PlayerLoop.RegisterScene("MakeWool", () => { });
            Play.Wait(1f);

            Commands.Drag("Wool1", new Vector2(0f, 2f));
            Play.Wait(1f);
            // Dropped away from the machine, Wool1 returns to (-5, -1.5) and pop-back plays.
            Assert.Equal(new Vector2(-5f, -1.5f), Commands.Position("Wool1"));
            Assert.Contains("sound pop-back", Play.Output);

            foreach (string wool in new[] { "Wool1", "Wool2", "Wool3" }) Commands.Drag(wool, Commands.Position("WashMachine"));
            // Find throws for an absent name, so this line alone asserts that all three clean
            // wools exist.
            foreach (string clean in new[] { "CleanWool1", "CleanWool2", "CleanWool3" }) Commands.Find(clean);
            Play.Until(() => PlayerLoop.CurrentScene == "MakeWool", 3f);
            Play.NoErrors();
        }

        [Fact]
        public void MakeWoolPouredWoolsMakeABunchWhoseTapFadesToMakeColor()
        {
            Play.Start("MakeWool");
            PlayerLoop.RegisterScene("MakeColor", () => { });
            GameObject bunch = Commands.Find("MakeWoolLogic").GetComponent<MakeWoolLogic>().bunchOfWools.gameObject;
            Play.Wait(1f);

            Commands.Drag("Wools", Commands.Position("WoolMachine"));
            // Once poured, the Wools object is gone.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("Wools"));
            Play.Until(() => bunch.activeSelf, 4f);
            Assert.Contains("sound bunch-pop-up", Play.Output);

            Commands.Tap("BunchOfWools");
            Play.Until(() => PlayerLoop.CurrentScene == "MakeColor", 3f);
            Assert.Contains("sound bunch-get", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void AWoolIsWashedOnlyWhenDroppedInTheMachinesRangeAndTheLastSendsTheDirtyPlateAway()
        {
            Play.Start("WashWool");
            WashMachine machine = Commands.Find("WashMachine").GetComponent<WashMachine>();
            Wool first = machine.wools[0];
            Play.Wait(1f);

            // A drop at (4, -1.6) does not wash the wool and no CleanWool1 appears.
            Commands.Drag("Wool1", new Vector2(4f, -1.6f));
            Assert.False(first.IsWashed);
            Assert.Throws<System.ArgumentException>(() => Commands.Find("CleanWool1"));

            // Caught again while it hops back.
            Commands.Drag("Wool1", new Vector2(4f, -1.4f));
            Assert.True(first.IsWashed);
            Assert.False(first.gameObject.activeSelf);
            Commands.Find("CleanWool1");

            Commands.Drag("Wool2", Commands.Position("WashMachine"));
            Play.Wait(0.5f);
            // After the second wool the plate is still at (-4, -2) and the machine is open.
            Assert.Equal(new Vector2(-4f, -2f), Commands.Position("PlateOfDirtyWool"));
            Assert.True(machine.animator.GetBool("Open"));

            Commands.Drag("Wool3", Commands.Position("WashMachine"));
            Play.Wait(0.5f);
            // The third wool sends the plate away and closes the machine.
            Assert.NotEqual(new Vector2(-4f, -2f), Commands.Position("PlateOfDirtyWool"));
            Assert.False(machine.animator.GetBool("Open"));
            Play.NoErrors();
        }

        [Fact]
        public void TheBunchIsGotAndTheNextSceneLoadedOnlyThroughTheirClipEvents()
        {
            Play.Start("MakeWool");
            PlayerLoop.RegisterScene("MakeColor", () => { });
            MakeWoolLogic logic = Commands.Find("MakeWoolLogic").GetComponent<MakeWoolLogic>();
            Commands.Drag("Wools", Commands.Position("WoolMachine"));
            Play.Until(() => logic.bunchOfWools.gameObject.activeSelf, 4f);

            Commands.Tap("BunchOfWools");
            Play.Wait(0.3f);
            // At 0.3 s after the tap, neither the sound nor the shade has started.
            Assert.DoesNotContain("sound bunch-get", Play.Output);
            Assert.False(logic.shadChangeScene.animator.GetBool("Shad"));

            Play.Wait(0.3f);
            // By 0.6 s, bunch-get has played and Shad is set.
            Assert.Contains("sound bunch-get", Play.Output);
            Assert.True(logic.shadChangeScene.animator.GetBool("Shad"));
            Play.Wait(0.8f);
            // The scene is still MakeWool at 1.4 s and MakeColor by 1.7 s.
            Assert.Equal("MakeWool", PlayerLoop.CurrentScene);
            Play.Wait(0.3f);
            Assert.Equal("MakeColor", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }
    }
}
