/*
 * Treats a particle system's steady particle count as emission rate times the constant start
 * lifetime, and changes that count by resetting the rate. Increase caps the count at maxFoamCount,
 * and Decrease stops it at zero.
 */
using UnityEngine;

namespace privetia
{
    public class ParticleCountCtrl : MonoBehaviour
    {
        public ParticleSystem particleSystem;
        public int maxFoamCount;

        public float CurrentParticleCount
        {
            get
            {
                return particleSystem.emission.rateOverTime.constant * particleSystem.main.startLifetime.constant;
            }
        }

        public void Increase(float count)
        {
            float afterCount = CurrentParticleCount + count;

            // Example: with a 2 s lifetime and a rate of 5, the count is 10. Increase(4) gives 14
            // and sets the rate to 7, unless 14 reaches maxFoamCount, in which case the cap is
            // used.
            if (afterCount < maxFoamCount)
                SetEmitRate(afterCount / particleSystem.main.startLifetime.constant);
            else
                SetEmitRate(maxFoamCount / particleSystem.main.startLifetime.constant);
        }

        public void Decrease(float count)
        {
            float afterCount = CurrentParticleCount - count;

            if (afterCount > 0)
                SetEmitRate(afterCount / particleSystem.main.startLifetime.constant);
            else
                SetEmitRate(0);
        }

        private void SetEmitRate(float constant)
        {
            // The curve is a copy, so after editing it must be assigned back through the emission
            // module for the particle system to pick up the change.
            var rateOverTime = particleSystem.emission.rateOverTime;

            rateOverTime.constant = constant;

            var emission = particleSystem.emission;

            emission.rateOverTime = rateOverTime;
        }
    }
}
