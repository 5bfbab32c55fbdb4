using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start: registers every scene's builder, loads Menu (or the scene named as the second
    /// argument) and plays it from commands read from a file or from standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Application.persistentDataPath = Environment.GetEnvironmentVariable("PRIVETIA_DATA")
                ?? Path.Combine(Directory.GetCurrentDirectory(), ".save");
            SceneList.RegisterAll();
            TextReader input = args.Length > 0 && args[0] != "-" ? new StreamReader(args[0]) : Console.In;
            PlayerLoop.LoadSceneNow(args.Length > 1 ? args[1] : "Menu");
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                PlayerLoop.Log("> " + line);
                if (!Commands.Run(line)) break;
            }
            return 0;
        }
    }
}
