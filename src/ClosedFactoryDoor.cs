/*
 * Clicking the closed door makes the dog speak its no-sheep clip, run on the dog's own coroutine.
 */
using UnityEngine;

namespace privetia
{
    public class ClosedFactoryDoor : MonoBehaviour
    {
        public DogBeforeSheeps dog;
        public AudioClip audioNoSheeps;

        private void OnMouseDown()
        {
            dog.StartCoroutine(dog._Talk(audioNoSheeps));
        }
    }
}
