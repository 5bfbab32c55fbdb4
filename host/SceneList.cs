/*
 * Finds each class in Host.Scenes whose name ends in Scene and has a public static Build, and
 * registers that Build with PlayerLoop under the name minus the suffix.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>Registers each scene builder in Host.Scenes: class NameScene builds the scene Name.</summary>
    public static class SceneList
    {
        public static void RegisterAll()
        {
            foreach (Type type in typeof(SceneList).Assembly.GetTypes())
            {
                if (type.Namespace != "Host.Scenes" || !type.Name.EndsWith("Scene")) continue;
                MethodInfo build = type.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
                if (build == null) continue;
                // build is declared inside the loop, so each lambda keeps its own method; for
                // AnimalFoodScene the Substring leaves AnimalFood.
                PlayerLoop.RegisterScene(type.Name.Substring(0, type.Name.Length - "Scene".Length), () => build.Invoke(null, null));
            }
        }
    }
}
