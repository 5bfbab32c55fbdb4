/*
 * Abstract base for a housed animal: its preferred food, eat point, cart and sound, plus
 * coroutines for moving out, eating and reacting, which subclasses implement.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public abstract class AnimalInHouse : MonoBehaviour
    {
        public FoodType preferFood;
        public Transform eatPoint;
        public DogCart dogCart;
        public AudioClip audioAnimal;
        /// <summary>
        /// DogCart._Feed checks this every frame until it turns true.
        /// </summary>
        public abstract bool IsFed { get; }
        public abstract IEnumerator _MoveOut();
        protected abstract IEnumerator _Eat();
        protected abstract IEnumerator _Interact();
        protected abstract IEnumerator _Dislike();
        public abstract void BeFeed(FoodToFeed food);
    }
}
