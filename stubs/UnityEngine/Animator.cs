// Stand-in for the Unity engine (Animator); not Unity's code. It keeps parameters and the state
// played; a scene may give it clip events that call a method by name, as animation events do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour, IEngineComponent
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        private sealed class ClipEvent
        {
            public int parameter;
            public float time;
            public string method;
            public float loop;
        }

        [NonSerialized] private Dictionary<int, object> parameters = new Dictionary<int, object>();
        [NonSerialized] private Dictionary<int, float> clips = new Dictionary<int, float>();
        private List<ClipEvent> events = new List<ClipEvent>();
        [NonSerialized] private int state;

        /// <summary>
        /// This fold of the characters is not Unity's hash, so ids made here only match other ids
        /// from this stub; each name is also remembered so Describe can print it.
        /// </summary>
        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char ch in name) hash = unchecked(hash * 31 + ch);
            names[hash] = name;
            return hash;
        }

        private static string NameOf(int hash) { return names.TryGetValue(hash, out string n) ? n : hash.ToString(); }

        /// <summary>
        /// Host side: when the bool or trigger (or a state played) starts its clip, the method is
        /// called after time seconds, and every loop seconds after that while a bool stays on;
        /// "Name=false" is the clip that starts when the bool Name turns off.
        /// </summary>
        public void AddClipEvent(string parameter, float time, string method, float loop = 0f)
        {
            events.Add(new ClipEvent { parameter = StringToHash(parameter), time = time, method = method, loop = loop });
        }

        private bool HasEvents(int parameter) { return events.Exists(e => e.parameter == parameter); }

        private void StartClip(int parameter) { if (HasEvents(parameter)) clips[parameter] = 0f; }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }

        public void SetBool(int id, bool value)
        {
            bool before = GetBool(id);
            parameters[id] = value;
            if (value && !before) StartClip(id);
            if (!value) clips.Remove(id);
            int off = StringToHash(NameOf(id) + "=false");
            if (value) clips.Remove(off);
            else if (before) StartClip(off);
        }

        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out object v) && v is bool b && b; }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

        /// <summary>
        /// Unlike Unity, where a trigger stays set until a transition uses it, here it is cleared
        /// at once when clip events wait on it, and otherwise stays on.
        /// </summary>
        public void SetTrigger(int id)
        {
            parameters[id] = true;
            if (HasEvents(id))
            {
                parameters[id] = false;
                StartClip(id);
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }

        /// <summary>
        /// Layer and normalizedTime are ignored in this stub, while Unity uses them to pick the
        /// layer and the point in the state to start from.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            state = stateNameHash;
            StartClip(stateNameHash);
        }

        internal override string Describe()
        {
            List<string> parts = new List<string>();
            if (state != 0) parts.Add("state " + NameOf(state));
            foreach (var p in parameters)
                if (!(p.Value is bool b) || b) parts.Add(NameOf(p.Key) + "=" + p.Value);
            return parts.Count > 0 ? "animator " + string.Join(" ", parts) : "";
        }

        void IEngineComponent.Tick(float deltaTime)
        {
            if (!enabled || clips.Count == 0) return;
            foreach (int parameter in new List<int>(clips.Keys))
            {
                if (!clips.ContainsKey(parameter)) continue;
                float before = clips[parameter];
                float after = before + deltaTime;
                clips[parameter] = after;
                bool pending = false;
                foreach (ClipEvent e in events.ToArray())
                {
                    if (e.parameter != parameter) continue;
                    if (e.loop > 0f)
                    {
                        if (!GetBool(parameter)) continue;
                        pending = true;
                        for (float t = e.time; t < after; t += e.loop)
                            if (t >= before) Fire(e);
                    }
                    else if (e.time >= before && e.time < after)
                    {
                        Fire(e);
                    }
                    else if (e.time >= after)
                    {
                        pending = true;
                    }
                }
                if (!pending) clips.Remove(parameter);
            }
        }

        private void Fire(ClipEvent e)
        {
            if (!destroyed && gameObject.activeInHierarchy) PlayerLoop.SendMessage(gameObject, e.method);
        }

        void IEngineComponent.Deactivated() { clips.Clear(); }
    }
}
