// Stand-in for the Unity engine (ParticleSystem); not Unity's code. Nothing is drawn: it keeps its
// play state, its emission settings and a count of particles emitted by hand.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct EmitParams
        {
            public float rotation;
            public Color32 startColor;
        }

        /// <summary>Writes go straight to the system, as Unity's modules do.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startLifetime { get { return system.lifetime; } set { system.lifetime = value; } }
            public MinMaxGradient startColor { get { return system.color; } set { system.color = value; } }
            public bool loop { get { return system.looping; } set { system.looping = value; } }
        }

        public bool emissionEnabled = true;
        public MinMaxCurve rate = new MinMaxCurve(10f);
        public MinMaxCurve lifetime = new MinMaxCurve(1f);
        public MinMaxGradient color = new MinMaxGradient(Color.white);
        public bool looping = true;
        [NonSerialized] private bool playing;
        [NonSerialized] private bool emitting;
        [NonSerialized] private int emitted;

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public MainModule main { get { return new MainModule { system = this }; } }

        public bool isPlaying { get { return playing; } }
        public bool isEmitting { get { return emitting; } }
        public bool isStopped { get { return !playing; } }

        /// <summary>Particles emitted by Emit since the last Clear.</summary>
        public int particleCount { get { return emitted; } }

        public void Play()
        {
            playing = true;
            emitting = true;
        }

        public void Stop()
        {
            playing = false;
            emitting = false;
        }

        public void Pause() { emitting = false; }
        public void Clear() { emitted = 0; }
        public void Emit(int count) { emitted += count; }
        public void Emit(EmitParams emitParams, int count) { emitted += count; }

        internal override string Describe() { return playing ? "particles playing" : ""; }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f),
                (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f));
        }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
}
