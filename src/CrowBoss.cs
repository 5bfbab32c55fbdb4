using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    /// <summary>
    /// The big crow at the head of an armada. It flies as a stone crow does and, besides, throws a
    /// big stone at the dog every throwDogInterval seconds. It takes Health arrows to bring down.
    /// </summary>
    public class CrowBoss : CrowStone
    {
        public int baseHealth = 3;
        public Vector3 bigStoneScale = new Vector3(2f, 2f, 1f);
        public float throwDogInterval = 3f;

        private int health;

        private IEnumerator currentThrowDogCoroutine;

        public int Health
        {
            set
            {
                health = value;
            }
        }

        public int BaseHealth
        {
            get
            {
                return baseHealth;
            }
        }

        public override void FlyTo(Vector2 targetPosition, UnityAction callback)
        {
            base.FlyTo(targetPosition, callback);
            StopThrowDogCoroutine();
            currentThrowDogCoroutine = _ThrowStonesAtDog();
            StartCoroutine(currentThrowDogCoroutine);
        }

        /// <summary>
        /// The stones go on for as long as the boss flies; a stone that lands on the dog knocks it
        /// down (ShootingDog.BeHited).
        /// </summary>
        private IEnumerator _ThrowStonesAtDog()
        {
            var wait = new WaitForSeconds(throwDogInterval);
            yield return wait;
            while (moveTo.IsMoving)
            {
                yield return _ThrowStone(dog.transform.position, bigStoneScale, dog.BeHited);
                yield return wait;
            }
        }

        private void StopThrowDogCoroutine()
        {
            if (currentThrowDogCoroutine != null)
            {
                StopCoroutine(currentThrowDogCoroutine);
            }
        }

        /// <summary>
        /// Each arrow takes one from the health. The last one stops the stones and brings the boss
        /// down as a stone crow falls.
        /// </summary>
        public override void BeHited(UnityAction callback)
        {
            health--;
            if (health > 0)
            {
                PlayHitedEffect();
                PlayHitedAudio();
                return;
            }
            StopThrowDogCoroutine();
            base.BeHited(callback);
            dog.PlayVoiceKillBoss();
        }
    }
}
