using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game afresh for a test, as a new start of the app would: the engine emptied, the
    /// game's statics cleared, the random numbers repeatable, a new save folder, the host's scenes
    /// registered, a scene loaded.
    /// </summary>
    public static class Play
    {
        private static StringWriter output;

        public static string Output { get { return output.ToString(); } }

        public static void Start(string scene, string saveFolder = null)
        {
            PlayerLoop.Reset();
            ClearStatics();
            UnityEngine.Random.InitState(1);
            output = new StringWriter();
            PlayerLoop.Output = output;
            Application.persistentDataPath = saveFolder ?? NewSaveFolder();
            SceneList.RegisterAll();
            PlayerLoop.LoadSceneNow(scene);
        }

        /// <summary>Restarts the app on the same save folder.</summary>
        public static void Restart(string scene) { Start(scene, Application.persistentDataPath); }

        public static string NewSaveFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "privetia-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void ClearStatics()
        {
            foreach (Type type in typeof(privetia.TipHand).Assembly.GetTypes())
            {
                if (type.Name.Contains("<") || type.IsGenericTypeDefinition) continue;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }

        public static void Wait(float seconds) { PlayerLoop.Run(seconds); }

        /// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
        public static void Until(Func<bool> condition, float seconds = 60f)
        {
            for (float t = 0f; !condition(); t += PlayerLoop.FrameTime)
            {
                Assert.True(t < seconds, "waited " + seconds + " s in " + PlayerLoop.CurrentScene);
                PlayerLoop.Step();
            }
        }

        public static void NoErrors() { Assert.Empty(PlayerLoop.Errors); }
    }
}
