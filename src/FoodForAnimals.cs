/*
 * Food item that goes into the cart. _GetInTheCart plays the appear sound and particles, activates
 * the object and waits appearAnimationTime. It then flies the item on a parabola to targetPosition
 * and plays the put-in sound when it lands.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
	public class FoodForAnimals : MonoBehaviour
	{
        public IParabolicTo parabolicTo;
        public Vector2 targetPosition;

        public WordPanel.Words wordsFood;
        public ParticleSystem effectAppear;

        public float appearAnimationTime;

        public AudioClip audioAppear;
        public AudioClip audioPutIn;

        public IEnumerator _GetInTheCart()
        {
            yield return _Appear();
            yield return _MoveToTarget();
        }

        IEnumerator _Appear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
            PlayAppearEffect();
            gameObject.SetActive(true);
            yield return new WaitForSeconds(appearAnimationTime);
        }

        IEnumerator _MoveToTarget()
        {
            // Uses the mover's own configured time and gravity; the loop waits until the flight
            // ends.
            parabolicTo.ParabolicTo(targetPosition, parabolicTo.time, parabolicTo.gravity);
            while(parabolicTo.IsMoving) yield return null;
            AudioPlayer.GetInstance().PlayAudio(this, audioPutIn);

        }

        void PlayAppearEffect()
        {
            effectAppear.transform.position = this.transform.position;
            effectAppear.Play();
        }
    }
}
