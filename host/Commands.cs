/*
 * Turns text command lines into player input on the running scene and into printed reports of its
 * objects. Run splits a line into words and picks an action by the first word. Pointer actions set
 * the pointer and button through PlayerLoop, then call Step so each change is seen on a frame of
 * its own: a tap takes two frames, and a drag takes DragSteps + 2. Objects are looked up by name
 * or by the tail of their path among active objects. Bad arguments are caught and logged, so a
 * broken line never stops the session.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The host's commands: what a player does, in world units, and what the host shows.</summary>
    public static class Commands
    {
        /// <summary>Frames a drag takes from its start to its end.</summary>
        public const int DragSteps = 10;

        /// <summary>Runs one command line; false when it is quit.</summary>
        public static bool Run(string line)
        {
            // A blank line has no words, so words[0] throws IndexOutOfRangeException and is logged
            // as a missing argument.
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            // Each rest[i] read past the end throws IndexOutOfRangeException, which the catch
            // below reports.
            string[] rest = words.Length > 1 ? words[1..] : Array.Empty<string>();
            try
            {
                switch (words[0])
                {
                    case "scene": PlayerLoop.LoadSceneNow(rest[0]); break;
                    case "wait": PlayerLoop.Run(Number(rest[0])); break;
                    case "down": Down(new Vector2(Number(rest[0]), Number(rest[1]))); break;
                    case "move": Move(new Vector2(Number(rest[0]), Number(rest[1]))); break;
                    case "up": Up(); break;
                    case "tap": Tap(rest[0]); break;
                    // With one word after the name, that word names the target object ("drag
                    // Cabbage BasketCabbage"). Otherwise two numbers give the point ("drag Cabbage
                    // 1 -3").
                    case "drag": Drag(rest[0], rest.Length == 2 ? Position(rest[1]) : new Vector2(Number(rest[1]), Number(rest[2]))); break;
                    case "button": Button(rest[0]); break;
                    case "key": Key(rest[0]); break;
                    case "show": Show(rest.Length > 0 ? rest[0] : null); break;
                    case "quit": return false;
                    default: PlayerLoop.Log("unknown command " + words[0]); break;
                }
            }
            catch (ArgumentException e)
            {
                // Find, Button and Enum.Parse in Key all report an unknown name this way.
                PlayerLoop.Log(e.Message);
            }
            catch (IndexOutOfRangeException)
            {
                PlayerLoop.Log("missing argument: " + line);
            }
            catch (FormatException)
            {
                PlayerLoop.Log("not a number: " + line);
            }
            return true;
        }

        /// <summary>
        /// The invariant culture makes "1.5" parse the same on every machine locale.
        /// </summary>
        private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

        /// <summary>The active object by name, or by a path of names from a root: A/B/C.</summary>
        public static GameObject Find(string name)
        {
            // Only active objects are returned. With duplicate names, the first one returned wins.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                string path = Path(go);
                // "B/C" matches the path "A/B/C". "C" matches "A/C" but not "AC", because the
                // slash is part of the test.
                if (path == name || path.EndsWith("/" + name)) return go;
            }
            throw new ArgumentException("no active object named " + name);
        }

        private static string Path(GameObject go)
        {
            // Recurses up the parents, so a leaf under A and B yields "A/B/Leaf".
            return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
        }

        /// <summary>Where a player would touch the object: its collider's centre, else its position.</summary>
        public static Vector2 Position(string name)
        {
            GameObject go = Find(name);
            Collider2D collider = go.GetComponent<Collider2D>();
            // TransformPoint applies the object's rotation and scale to the collider offset, which
            // gives the collider centre in world space.
            return collider != null ? (Vector2)go.transform.TransformPoint(collider.offset) : (Vector2)go.transform.position;
        }

        public static void Down(Vector2 point)
        {
            PlayerLoop.PointerAt(point);
            PlayerLoop.SetButton(true);
            PlayerLoop.Step();
        }

        public static void Move(Vector2 point)
        {
            PlayerLoop.PointerAt(point);
            PlayerLoop.Step();
        }

        public static void Up()
        {
            PlayerLoop.SetButton(false);
            PlayerLoop.Step();
        }

        public static void Tap(string name)
        {
            Down(Position(name));
            Up();
        }

        /// <summary>Presses on the object, moves in steps to the point, and releases there.</summary>
        public static void Drag(string name, Vector2 to)
        {
            Vector2 from = Position(name);
            Down(from);
            // i runs from 1, so the start point is only the Down frame. With 10 steps, the first
            // move covers a tenth of the way and the last lands exactly on the target.
            for (int i = 1; i <= DragSteps; i++) Move(Vector2.Lerp(from, to, (float)i / DragSteps));
            Up();
        }

        /// <summary>A player's click on a UI button: nothing while it is off or not interactable.</summary>
        public static void Button(string name)
        {
            Button button = Find(name).GetComponent<Button>();
            if (button == null) throw new ArgumentException(name + " is not a button");
            button.OnPointerClick(null);
            PlayerLoop.Step();
        }

        public static void Key(string name)
        {
            // Names must match KeyCode members, such as "Escape".
            PlayerLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
            PlayerLoop.Step();
        }

        /// <summary>Prints the active objects, their positions and what they show.</summary>
        public static void Show(string name)
        {
            if (name != null)
            {
                Show(Find(name).transform, 0);
                return;
            }
            // Only roots start a walk, so each active object prints once, beneath its parent.
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null) Show(go.transform, 0);
        }

        private static void Show(Transform t, int depth)
        {
            // Skipping an inactive object also skips its whole subtree.
            if (!t.gameObject.activeInHierarchy) return;
            string shows = PlayerLoop.Describe(t.gameObject);
            // Each level of depth indents the line by two spaces. An empty description adds
            // nothing after the position.
            PlayerLoop.Log(new string(' ', depth * 2) + t.gameObject.name + " " + (Vector2)t.position + (shows.Length > 0 ? " " + shows : ""));
            foreach (Transform child in t) Show(child, depth + 1);
        }
    }
}
