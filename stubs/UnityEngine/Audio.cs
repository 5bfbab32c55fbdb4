// Stand-in for the Unity engine (AudioClip, AudioSource); not Unity's code. Nothing is heard: a
// source prints the clip it starts and plays for the clip's length.
using System;

namespace UnityEngine
{
    /// <summary>A sound: only its name and length are kept.</summary>
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        /// <summary>Seconds: samples divided by frequency.</summary>
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The stream flag is ignored and the clip holds no sample data, unlike Unity, where
            // stream selects a streamed clip.
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    /// <summary>Plays one clip at a time, once or looped, possibly after a delay.</summary>
    public sealed class AudioSource : Behaviour, IEngineComponent
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool paused;
        [NonSerialized] private float delay;
        [NonSerialized] private float played;

        public bool isPlaying { get { return playing && !paused && delay <= 0f; } }

        public void Play()
        {
            playing = true;
            paused = false;
            delay = 0f;
            Begin();
        }

        public void PlayDelayed(float seconds)
        {
            if (seconds <= 0f)
            {
                Play();
                return;
            }
            playing = true;
            paused = false;
            delay = seconds;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            delay = 0f;
        }

        public void Pause() { if (playing) paused = true; }

        public void UnPause() { paused = false; }

        private void Begin()
        {
            played = 0f;
            if (clip == null)
            {
                playing = false;
                return;
            }
            PlayerLoop.Log("sound " + clip.name + (loop ? " looped" : "") + " (" + name + ")");
        }

        void IEngineComponent.Tick(float deltaTime)
        {
            // A disabled source only freezes here and resumes once enabled again, while Unity
            // stops a source whose component is disabled.
            if (!playing || paused || !enabled) return;
            if (delay > 0f)
            {
                delay -= deltaTime;
                if (delay <= 1e-4f)
                {
                    delay = 0f;
                    Begin();
                }
                return;
            }
            played += deltaTime;
            if (clip == null || played + 1e-4f < clip.length) return;
            if (loop) played = 0f;
            else playing = false;
        }

        void IEngineComponent.Deactivated() { Stop(); }
    }
}
