/*
 * Cart pushed by the dog. _MoveTo slides it horizontally at a fixed speed with the cart sound and
 * walk animation. _Feed opens the food choices for one animal and waits until that animal reports
 * it is fed. The animal being fed is exposed so dragged food can check its drop against that
 * animal's eat point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace privetia
{
    public class DogCart : MonoBehaviour
    {
        public FoodSelector foodSelector;
        public IMoveTo moveTo;
        public DogPushCart dog;
        public float speed;

        public AudioSource sourceOfCart;
        public AudioClip audioFeedWrong;

        private AnimalInHouse currentAnimalToFeed;

        public AnimalInHouse CurrentAnimalToFeed { get { return currentAnimalToFeed; } }

        public IEnumerator _MoveTo(float targetPostionX)
        {
            float distance = Mathf.Abs(transform.position.x - targetPostionX);
            // The duration comes from the speed: 6 units at speed 2 takes 3 s. Only x changes.
            float time = distance / speed;
            Vector2 targetPosition = new Vector2(targetPostionX, transform.position.y);

            PlayAudioCart();
            dog.Walk();

            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);

            while (moveTo.IsMoving)
            {
                yield return null;
            }

            dog.Stand();
            StopAudioCart();
        }

        public IEnumerator _Feed(AnimalInHouse animal)
        {
            foodSelector.ConfigureSelects(animal.preferFood);
            foodSelector.Show();
            currentAnimalToFeed = animal;
            while (!currentAnimalToFeed.IsFed)
            {
                yield return null;
            }
            foodSelector.Hide();
        }

        public void FeedWrong()
        {
            // About half of wrong feeds get a spoken reaction from the dog.
            if (UnityEngine.Random.value < 0.5f)
                dog.StartCoroutine(dog._TalkSide(audioFeedWrong));
        }

        void PlayAudioCart()
        {
            this.sourceOfCart.Play();
        }

        void StopAudioCart()
        {
            this.sourceOfCart.Pause();
        }
    }
}
