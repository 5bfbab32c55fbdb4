// Stand-in for the Unity engine (Input, Time, Screen, Application, Debug, Gizmos, Camera); not
// Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    /// <summary>The mouse and keys, as the host sets them.</summary>
    public static class Input
    {
        /// <summary>The pointer in screen pixels.</summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only the left button (0) is ever reported; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && PlayerLoop.MouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && PlayerLoop.MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && PlayerLoop.MouseUp; }
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.KeyDown(key); }
    }

    /// <summary>Game time: fixed frames of PlayerLoop.FrameTime.</summary>
    public static class Time
    {
        /// <summary>
        /// Always the fixed frame time here, whereas Unity gives each frame's measured duration.
        /// </summary>
        public static float deltaTime { get { return PlayerLoop.FrameTime; } }
        public static float time { get { return (float)PlayerLoop.Now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, which gives the actual screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        private static string dataPath;

        /// <summary>A writable folder kept between runs; a host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { PlayerLoop.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { PlayerLoop.Log("warning: " + message); }
        public static void LogError(object message) { PlayerLoop.LogError(message == null ? "Null" : message.ToString()); }
        public static void LogException(Exception exception) { PlayerLoop.LogError(exception.ToString()); }
    }

    /// <summary>Editor drawing; draws nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary>An orthographic camera: screen pixels to world units around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera tagged MainCamera, or else the first enabled one.</summary>
        public static Camera main
        {
            get
            {
                // With no enabled MainCamera this falls back to the first enabled camera; Unity
                // gives null then.
                Camera first = null;
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (!cam.enabled) continue;
                    if (cam.gameObject.CompareTag("MainCamera")) return cam;
                    if (first == null) first = cam;
                }
                return first;
            }
        }

        private float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f,
                (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }
    }
}
