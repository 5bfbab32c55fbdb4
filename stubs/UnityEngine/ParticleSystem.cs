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

        public struct EmitParams
        {
            public float rotation;
            public Color startColor;
        }

        /// <summary>Writes go straight to the system, as Unity's modules do.</summary>
        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value; } }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startLifetime { get { return system.lifetime; } set { system.lifetime = value; } }
        }

        public MinMaxCurve rate = new MinMaxCurve(10f);
        public MinMaxCurve lifetime = new MinMaxCurve(1f);
        [NonSerialized] private bool playing;
        [NonSerialized] private bool emitting;
        [NonSerialized] private int emitted;

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public MainModule main { get { return new MainModule { system = this }; } }

        public bool isPlaying { get { return playing; } }
        public bool isEmitting { get { return emitting; } }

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

        public void Clear() { emitted = 0; }
        public void Emit(int count) { emitted += count; }
        /// <summary>
        /// The rotation and start color in emitParams are ignored here and only the count is added;
        /// Unity gives the emitted particles those values.
        /// </summary>
        public void Emit(EmitParams emitParams, int count) { emitted += count; }

        internal override string Describe() { return playing ? "particles playing" : emitted > 0 ? "particles emitted " + emitted : ""; }
    }
}
