/*
 * Drives the entry scenes through the host's simulated loop. Each test starts a scene with
 * Play.Start, moves time on with Play.Wait, and feeds taps, buttons and keys through Commands. It
 * then checks the current scene name and the sound and animation lines logged in Play.Output.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EntryTests
    {
        [Fact]
        public void FarmEntryWelcomesThenATapOnTheFarmLoadsPlanting()
        {
            Play.Start("FarmEntry");
            // Planting is registered with an empty action, so the tap only has to make Planting
            // the current scene.
            PlayerLoop.RegisterScene("Planting", () => { });
            Play.Wait(6f);
            Assert.Contains("sound dog-welcome", Play.Output);
            Assert.Contains("armature Dog plays stand", Play.Output);

            Commands.Tap("Farm");

            Assert.Equal("Planting", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void AFarmTapBeforeTheWelcomeEndsIsForgotten()
        {
            Play.Start("FarmEntry");
            PlayerLoop.RegisterScene("Planting", () => { });
            // This tap lands inside the six-second welcome, so the scene is still FarmEntry after
            // the wait and only a second tap loads Planting.
            Commands.Tap("Farm");
            Play.Wait(6f);

            Assert.Equal("FarmEntry", PlayerLoop.CurrentScene);
            Commands.Tap("Farm");
            Assert.Equal("Planting", PlayerLoop.CurrentScene);
        }

        [Fact]
        public void MenuStartShowsTheModesAModeLoadsItsSceneAndBackSkipsTheTitle()
        {
            Play.Start("Menu");
            // Commands.Find throws ArgumentException for a name not in the scene, so this asserts
            // that the mode buttons are not there before Start.
            Assert.Throws<System.ArgumentException>(() => Commands.Find("Selects"));

            Commands.Button("Start");
            Play.Wait(1f);
            // Counts occurrences by splitting: four "sound pop" lines cut the text into five
            // pieces, so one less than the piece count gives 4.
            Assert.Equal(4, Play.Output.Split("sound pop").Length - 1);

            Commands.Button("Farm");
            Assert.Equal("FarmEntry", PlayerLoop.CurrentScene);

            Commands.Key("Escape");
            Assert.Equal("Menu", PlayerLoop.CurrentScene);
            // One frame is stepped before looking for Selects, so Menu gets an update after Escape
            // before the check.
            PlayerLoop.Step();
            Assert.NotNull(Commands.Find("Selects"));
            Assert.Throws<System.ArgumentException>(() => Commands.Find("Title"));
            Play.NoErrors();
        }
    }
}
