// Stand-in for the DragonBones Unity runtime (Animation, AnimationData, AnimationConfig); not
// DragonBones' code. An animation plays for its duration times its play count, or loops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>One animation of an armature: its name and length in seconds.</summary>
    public class AnimationData
    {
        public string name;
        public float duration;
    }

    /// <summary>What PlayConfig plays.</summary>
    public class AnimationConfig
    {
        public string animationName;
        public int playTimes;
        public float timeScale;

        public AnimationConfig() { Clear(); }

        public void Clear()
        {
            animationName = "";
            playTimes = -1;
            timeScale = 1f;
        }
    }

    /// <summary>Plays an armature's animations by name.</summary>
    [Serializable]
    public class Animation
    {
        /// <summary>Default length of an animation that the scene gave no data for.</summary>
        public const float DefaultDuration = 1f;

        internal UnityArmatureComponent owner;
        private Dictionary<string, AnimationData> data = new Dictionary<string, AnimationData>();
        private string last;
        private int times;
        private float scale = 1f;
        private float elapsed;
        private bool playing;
        private bool completed;

        /// <summary>The animations by name; a scene fills in their durations.</summary>
        public Dictionary<string, AnimationData> animations { get { return data; } }

        public bool isPlaying { get { return playing; } }
        public bool isCompleted { get { return completed; } }
        public string lastAnimationName { get { return last; } }

        /// <summary>Plays the animation playTimes times; -1 and 0 loop; null or "" plays the last again.</summary>
        public void Play(string animationName = null, int playTimes = -1)
        {
            Start(string.IsNullOrEmpty(animationName) ? last : animationName, playTimes, 1f);
        }

        public void PlayConfig(AnimationConfig animationConfig)
        {
            Start(animationConfig.animationName, animationConfig.playTimes, animationConfig.timeScale);
        }

        /// <summary>Freezes the animation where it is.</summary>
        public void Stop() { playing = false; }

        private void Start(string animationName, int playTimes, float timeScale)
        {
            if (string.IsNullOrEmpty(animationName)) return;
            if (!data.ContainsKey(animationName)) data[animationName] = new AnimationData { name = animationName, duration = DefaultDuration };
            last = animationName;
            times = playTimes;
            scale = timeScale;
            elapsed = 0f;
            playing = true;
            completed = false;
            PlayerLoop.Log("armature " + (owner != null ? owner.name : "?") + " plays " + animationName + (playTimes > 0 ? " x" + playTimes : ""));
        }

        internal void AdvanceTime(float passedTime)
        {
            if (!playing || times <= 0) return;
            elapsed += passedTime * scale;
            if (elapsed + 1e-4f >= data[last].duration * times)
            {
                playing = false;
                completed = true;
            }
        }

        internal string Describe()
        {
            if (last == null) return "";
            return "armature " + last + (playing ? "" : completed ? " (completed)" : " (stopped)");
        }
    }
}
