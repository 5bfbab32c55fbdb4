// Stand-in for the Unity engine (the player loop: frames, messages, coroutines, mouse, triggers,
// scenes); not Unity's code. A host or a test drives it: Step or Run advance fixed frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames: Start, trigger contacts, mouse and pointer messages, Update, coroutines,
    /// animators and sounds, LateUpdate, destruction, then a requested scene load.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame here lasts exactly this long, so game time is always the frame count times
        /// 1/30 of a second; in Unity the length of a frame varies with the real time it took.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        private static readonly HashSet<long> contacts = new HashSet<long>();
        private static readonly List<string> errors = new List<string>();
        private static string pendingScene;
        private static Collider2D hovered;
        private static Collider2D pressed;
        private static GameObject pointerHovered;
        private static bool mouseHeld;
        private static bool mouseWasHeld;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysQueued = new HashSet<KeyCode>();

        /// <summary>Where the engine prints scenes, sounds, animations and logs.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Frames run so far.</summary>
        public static int FrameCount { get; private set; }

        /// <summary>Seconds of game time so far.</summary>
        public static double Now { get; private set; }

        /// <summary>The scene loaded last.</summary>
        public static string CurrentScene { get; private set; }

        /// <summary>The errors and exceptions logged since the last Reset.</summary>
        public static IReadOnlyList<string> Errors { get { return errors; } }

        public static void Log(string line) { Output.WriteLine(line); }

        internal static void LogError(string line)
        {
            errors.Add(line);
            Output.WriteLine("error: " + line);
        }

        /// <summary>Destroys everything, forgets the scenes and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in gameObjects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            gameObjects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            contacts.Clear();
            errors.Clear();
            keysDown.Clear();
            keysQueued.Clear();
            pendingScene = null;
            CurrentScene = null;
            hovered = pressed = null;
            pointerHovered = null;
            mouseHeld = mouseWasHeld = false;
            Input.mousePosition = Vector3.zero;
            FrameCount = 0;
            Now = 0;
        }

        // ---- scenes ----

        /// <summary>Registers the code that builds a scene under its name.</summary>
        public static void RegisterScene(string sceneName, Action builder) { sceneBuilders[sceneName] = builder; }

        internal static void RequestScene(string sceneName)
        {
            if (!sceneBuilders.ContainsKey(sceneName))
            {
                LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pendingScene = sceneName;
        }

        /// <summary>Destroys the current scene's objects, except those kept on load, and builds the named one.</summary>
        public static void LoadSceneNow(string sceneName)
        {
            if (!sceneBuilders.TryGetValue(sceneName, out Action builder))
            {
                RequestScene(sceneName);
                return;
            }
            pendingScene = null;
            foreach (GameObject go in gameObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
            destroyQueue.RemoveAll(entry => entry.Key.destroyed);
            hovered = pressed = null;
            pointerHovered = null;
            CurrentScene = sceneName;
            Log("scene " + sceneName + " loaded");
            builder();
        }

        /// <summary>What the object's components show: sprite, text, animation.</summary>
        public static string Describe(GameObject go)
        {
            List<string> parts = new List<string>();
            foreach (Component c in go.components)
            {
                string shown = c.Describe();
                if (!string.IsNullOrEmpty(shown)) parts.Add(shown.Trim());
            }
            return string.Join(", ", parts);
        }

        // ---- registry ----

        internal static void Register(GameObject go) { gameObjects.Add(go); }
        internal static void Register(Component c) { components.Add(c); }

        internal static IEnumerable<GameObject> AllGameObjects() { return gameObjects.ToArray(); }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (Component c in components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy) yield return c;
            if (type == typeof(GameObject))
                foreach (GameObject go in gameObjects.ToArray())
                    if (go.activeInHierarchy) yield return go;
        }

        // ---- messages ----

        private static MethodInfo FindMethod(Type type, string methodName, int argumentCount)
        {
            string key = type.FullName + ":" + methodName + ":" + argumentCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == methodName && m.GetParameters().Length == argumentCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message on one behaviour, as a coroutine when it returns IEnumerator.</summary>
        internal static bool Invoke(MonoBehaviour target, string methodName, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), methodName, args.Length);
            if (method == null) return false;
            object result;
            try
            {
                result = method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return true;
            }
            if (result is IEnumerator routine && target.gameObject.activeInHierarchy) StartCoroutine(target, routine);
            return true;
        }

        /// <summary>Calls the method on every script of the object, enabled or not.</summary>
        public static void SendMessage(GameObject go, string methodName, params object[] args)
        {
            if (go == null) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Invoke(mb, methodName, args);
        }

        // ---- activation ----

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Invoke(mb, "Awake");
                }
                if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable");
            }
        }

        internal static void HierarchyActivation(GameObject go, bool nowActive)
        {
            if (nowActive)
            {
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && go.activeInHierarchy) Awaken(c);
            }
            else
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        if (mb.awoken && mb.enabled) Invoke(mb, "OnDisable");
                        StopAllCoroutines(mb);
                    }
                    else if (c is IEngineComponent engine)
                    {
                        engine.Deactivated();
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && !child.destroyed) HierarchyActivation(child.gameObject, nowActive);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && mb.gameObject.activeInHierarchy)
                Invoke(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Now + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) HierarchyActivation(go, false);
                DestroyHierarchy(go);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (obj is Transform t)
            {
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Invoke(mb, "OnDisable");
                    if (mb.awoken) Invoke(mb, "OnDestroy");
                    StopAllCoroutines(mb);
                }
                else if (c is IEngineComponent engine)
                {
                    engine.Deactivated();
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyHierarchy(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyHierarchy(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken) Invoke(mb, "OnDestroy");
                if (c is MonoBehaviour owner) StopAllCoroutines(owner);
                c.destroyed = true;
                components.Remove(c);
            }
            go.destroyed = true;
            gameObjects.Remove(go);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.chain.Add(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || c.owner != owner) continue;
                int index = c.chain.IndexOf(routine);
                if (index >= 0) Cut(c, index);
            }
        }

        internal static void StopCoroutine(Coroutine c)
        {
            if (!c.finished) Cut(c, 0);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.finished && c.owner == owner) Cut(c, 0);
        }

        /// <summary>
        /// Ends the enumerator at index and all it waits on; the one above it goes on next frame. A
        /// running coroutine finishes its step first.
        /// </summary>
        private static void Cut(Coroutine c, int index)
        {
            if (c.running)
            {
                c.cutAt = c.cutAt < 0 ? index : Math.Min(c.cutAt, index);
                return;
            }
            c.chain.RemoveRange(index, c.chain.Count - index);
            if (c.chain.Count == 0) Finish(c);
            else
            {
                c.waitingFor = null;
                c.readyTime = 0f;
                c.readyFrame = FrameCount + 1;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.finished = true;
            c.chain.Clear();
            coroutines.Remove(c);
        }

        private static void Advance(Coroutine c)
        {
            c.running = true;
            try
            {
                while (c.chain.Count > 0)
                {
                    IEnumerator top = c.chain[c.chain.Count - 1];
                    bool more;
                    try
                    {
                        more = top.MoveNext();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                        Finish(c);
                        return;
                    }
                    if (c.cutAt >= 0)
                    {
                        int cut = c.cutAt;
                        c.cutAt = -1;
                        c.running = false;
                        Cut(c, cut);
                        return;
                    }
                    if (!more)
                    {
                        c.chain.RemoveAt(c.chain.Count - 1);
                        continue;
                    }
                    object yielded = top.Current;
                    if (yielded is IEnumerator nested)
                    {
                        c.chain.Add(nested);
                        continue;
                    }
                    // Any yielded value other than an IEnumerator, WaitForSeconds or an unfinished
                    // Coroutine, null included, resumes on the next frame here; Unity resumes
                    // WaitForEndOfFrame later in the same frame and WaitForFixedUpdate after a
                    // fixed physics step.
                    c.readyFrame = FrameCount + 1;
                    c.readyTime = 0f;
                    c.waitingFor = null;
                    if (yielded is WaitForSeconds wait) c.readyTime = (float)(Now + wait.seconds);
                    else if (yielded is Coroutine other && !other.finished) c.waitingFor = other;
                    return;
                }
                Finish(c);
            }
            finally
            {
                c.running = false;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.finished || c.readyFrame > FrameCount || Now + 1e-4 < c.readyTime) continue;
                if (c.waitingFor != null && !c.waitingFor.finished) continue;
                c.waitingFor = null;
                Advance(c);
            }
        }

        // ---- input ----

        /// <summary>Puts the pointer at a point of the world, as seen by the main camera now.</summary>
        public static void PointerAt(Vector2 world)
        {
            Camera cam = Camera.main;
            Vector3 screen = cam != null ? cam.WorldToScreenPoint(world) : (Vector3)world;
            Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
        }

        /// <summary>Holds or releases the left mouse button; the next frame sees the change.</summary>
        public static void SetButton(bool held) { mouseHeld = held; }

        /// <summary>The key reads as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysQueued.Add(key); }

        internal static bool MouseHeld { get { return mouseHeld; } }
        internal static bool MouseDown { get { return mouseHeld && !mouseWasHeld; } }
        internal static bool MouseUp { get { return !mouseHeld && mouseWasHeld; } }
        internal static bool KeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>The world point under the pointer.</summary>
        private static Vector2 PointerWorld()
        {
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.ScreenToWorldPoint(Input.mousePosition) : (Vector2)Input.mousePosition;
        }

        /// <summary>The front enabled collider under a world point: the one nearest the camera.</summary>
        public static Collider2D ColliderAt(Vector2 world)
        {
            Collider2D best = null;
            foreach (Component c in components.ToArray())
            {
                if (c is Collider2D col && !col.destroyed && col.enabled && col.gameObject.activeInHierarchy && col.OverlapPoint(world))
                {
                    if (best == null || col.transform.position.z < best.transform.position.z
                        || (col.transform.position.z == best.transform.position.z && col.id > best.id))
                        best = col;
                }
            }
            return best;
        }

        private static bool Alive(Component c) { return c != null && c.gameObject.activeInHierarchy; }

        private static void SendMouseEvents(Collider2D hit)
        {
            // Hovering sends only OnMouseEnter and OnMouseExit here; Unity also sends OnMouseOver
            // every frame the pointer stays over the collider.
            if (hit != hovered)
            {
                if (Alive(hovered)) SendMessage(hovered.gameObject, "OnMouseExit");
                hovered = hit;
                if (hit != null) SendMessage(hit.gameObject, "OnMouseEnter");
            }
            if (MouseDown)
            {
                pressed = hit;
                if (hit != null) SendMessage(hit.gameObject, "OnMouseDown");
            }
            else if (mouseHeld)
            {
                if (Alive(pressed)) SendMessage(pressed.gameObject, "OnMouseDrag");
            }
            else if (MouseUp)
            {
                Collider2D was = pressed;
                pressed = null;
                if (Alive(was))
                {
                    SendMessage(was.gameObject, "OnMouseUp");
                    if (was == hit) SendMessage(was.gameObject, "OnMouseUpAsButton");
                }
            }
        }

        private static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() != null) return t.gameObject;
            return null;
        }

        private static void Execute<T>(GameObject go, Action<T> call) where T : class
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (T handler in go.GetComponents<T>())
            {
                try { call(handler); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        private static void SendPointerEvents(Collider2D hit)
        {
            GameObject over = hit != null ? hit.gameObject : null;
            EventSystems.PointerEventData data = new EventSystems.PointerEventData(null) { position = Input.mousePosition };
            if (over != pointerHovered)
            {
                Execute<EventSystems.IPointerExitHandler>(Handler<EventSystems.IPointerExitHandler>(pointerHovered), h => h.OnPointerExit(data));
                pointerHovered = over;
                Execute<EventSystems.IPointerEnterHandler>(Handler<EventSystems.IPointerEnterHandler>(over), h => h.OnPointerEnter(data));
            }
            // Only pointer enter, exit and down are sent here; Unity's EventSystem also sends
            // pointer up, click and drag events, and sends none of them without an EventSystem and
            // a raycaster in the scene.
            if (MouseDown)
            {
                Execute<EventSystems.IPointerDownHandler>(Handler<EventSystems.IPointerDownHandler>(over), h => h.OnPointerDown(data));
            }
        }

        // ---- physics ----

        private static void SendTriggerEvents()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (Component c in components)
                if (c is Collider2D col && !col.destroyed && col.enabled && col.gameObject.activeInHierarchy) all.Add(col);
            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider2D, Collider2D>> entered = new List<KeyValuePair<Collider2D, Collider2D>>();
            foreach (Collider2D a in all)
            {
                Rigidbody2D bodyA = a.attachedRigidbody;
                if (bodyA == null) continue;
                foreach (Collider2D b in all)
                {
                    if (a == b || (!a.isTrigger && !b.isTrigger)) continue;
                    Rigidbody2D bodyB = b.attachedRigidbody;
                    if (bodyB == bodyA) continue;
                    if (bodyB != null && b.id < a.id) continue;
                    if (!a.Overlaps(b)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    now.Add(key);
                    if (!contacts.Contains(key)) entered.Add(new KeyValuePair<Collider2D, Collider2D>(a, b));
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            // Only OnTriggerEnter2D is sent; Unity also sends OnTriggerStay2D while a contact
            // lasts and OnTriggerExit2D when it ends.
            foreach (var pair in entered)
            {
                if (Alive(pair.Key)) SendMessage(pair.Key.gameObject, "OnTriggerEnter2D", pair.Value);
                if (Alive(pair.Value)) SendMessage(pair.Value.gameObject, "OnTriggerEnter2D", pair.Key);
            }
        }

        // ---- the frame ----

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            FrameCount++;
            Now = FrameCount * (double)FrameTime;
            keysDown.Clear();
            keysDown.UnionWith(keysQueued);
            keysQueued.Clear();

            bool startedAny = true;
            while (startedAny)
            {
                startedAny = false;
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.destroyed)
                    {
                        mb.started = true;
                        startedAny = true;
                        Invoke(mb, "Start");
                    }
                }
            }

            // Trigger contacts are checked once per frame here, before Update, and this loop sends
            // no FixedUpdate message; Unity checks contacts and calls FixedUpdate in its fixed
            // physics steps.
            SendTriggerEvents();
            Collider2D hit = ColliderAt(PointerWorld());
            SendMouseEvents(hit);
            SendPointerEvents(hit);

            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled && !mb.destroyed) Invoke(mb, "Update");

            RunCoroutines();

            foreach (Component c in components.ToArray())
                if (c is IEngineComponent engine && !c.destroyed && c.gameObject.activeInHierarchy) engine.Tick(FrameTime);

            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.isActiveAndEnabled && !mb.destroyed) Invoke(mb, "LateUpdate");
            mouseWasHeld = mouseHeld; // GetMouseButtonDown/Up hold for the whole frame, as in Unity

            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value <= Now + 1e-4)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }

            if (pendingScene != null) LoadSceneNow(pendingScene);
        }

        /// <summary>Runs frames for this many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }
    }

    /// <summary>An engine component that runs each frame after the coroutines.</summary>
    internal interface IEngineComponent
    {
        void Tick(float deltaTime);
        void Deactivated();
    }
}
