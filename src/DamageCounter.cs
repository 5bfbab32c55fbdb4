/*
 * Shows a health bar with a main fill and a trailing shadow fill, both set to current over total
 * health. Damage lowers the main fill at once, and Update lets the shadow slide down after it at
 * shadowMinusSpeed per second; healing raises both. ResetHealth sets the total and has to run
 * before the fill ratios mean anything.
 */
using UnityEngine;
using UnityEngine.UI;

namespace privetia
{
    public class DamageCounter : MonoBehaviour
    {
        public Animator animator;
        public Image imageHealth;
        public Image imageHealthShadow;
        public float shadowMinusSpeed;
        public ParticleSystem effectAddHealth;
        int totalHealth;
        int currentHealh;

        private int damageTriggerHash = Animator.StringToHash("Minus");

        public void AddDamage(int damage)
        {
            // Health is clamped to 0..totalHealth: with total 10 and current 2, damage 3 leaves 0,
            // not -1.
            currentHealh = Mathf.Clamp(currentHealh - damage, 0, totalHealth);
            PlayDamagedAnimation();
            RefreshImageHealth();
        }


        public void AddHealth(int health)
        {
            currentHealh = Mathf.Clamp(currentHealh + health, 0, totalHealth);
            // Both bars rise at once; Update lowers the shadow only when it is above the main bar.
            RefreshImageHealth();
            RefreshImageHealthShadow();
            PlayAddHealthEffect();
        }

        public void RefreshImageHealthShadow()
        {
            imageHealthShadow.fillAmount = currentHealh * 1f / totalHealth;
        }

        public void PlayAddHealthEffect()
        {
            effectAddHealth.Play();
        }


        public int GetHealth()
        {
            return currentHealh;
        }

        public int GetTotalHealth()
        {
            return totalHealth;
        }

        /// <summary>
        /// Returns how much of the total is missing: total 10 with 7 left gives 3.
        /// </summary>
        public int GetTotalDamaged()
        {
            return totalHealth - currentHealh;
        }

        public void ResetHealth(int health)
        {
            totalHealth = health;
            currentHealh = totalHealth;
            imageHealth.fillAmount = 1f;
            imageHealthShadow.fillAmount = 1f;
        }

        public void PlayDamagedAnimation()
        {
            animator.SetTrigger(damageTriggerHash);
        }
        public void RefreshImageHealth()
        {
            imageHealth.fillAmount = currentHealh * 1f / totalHealth;
        }

        private void Update()
        {
            // With the main bar at 0.4 and the shadow at 0.7, a shadowMinusSpeed of 0.5 closes the
            // gap in about 0.6 seconds.
            if (imageHealthShadow.fillAmount > imageHealth.fillAmount)
            {
                imageHealthShadow.fillAmount -= shadowMinusSpeed * Time.deltaTime;
            }
        }
    }
}
