/*
 * Draggable food piece used at feeding time. Appear brings it out of the cart and makes it
 * draggable once the move ends, and dragging makes it follow the pointer. Releasing it within
 * range of the current animal's eat point feeds that animal and hides the food; releasing it
 * anywhere else throws it back to the out-of-cart spot. Disappear hides it and puts it back in the
 * cart.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public class FoodToFeed : MonoBehaviour
    {
        public FoodType foodType;
        public DogCart dogCart;
        public float range = 1.0f;

        public IParabolicTo parabolicTo;
        public IMoveTo moveTo;

        public Transform transformInCart;
        public Transform transformOutCart;
        public Collider2D collider;

        private bool interactable = false;

        public bool Interactable { get { return interactable; } set { interactable = value; } }

        void OnDrawGizmosSelected()
        {
            if (dogCart.CurrentAnimalToFeed != null)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawWireSphere(dogCart.CurrentAnimalToFeed.eatPoint.position, range);
            }
        }

        void OnMouseUp()
        {
            if (interactable)
            {
                // Distance is measured in x and y only. With range 1, a drop 0.8 from the eat
                // point feeds the animal, and a drop 1.2 away flies back.
                if (Vector2.Distance(dogCart.CurrentAnimalToFeed.eatPoint.position, this.transform.position) < range)
                {

                    dogCart.CurrentAnimalToFeed.BeFeed(this);
                    Disappear();
                }
                else
                {
                    parabolicTo.ParabolicTo(transformOutCart.position, parabolicTo.time, parabolicTo.gravity);
                }
            }

        }

        void OnMouseDrag()
        {
            if (interactable)
            {
                float z = transform.position.z;
                // Keeps the food's own z, so the pointer's world position sets only x and y.
                Vector3 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                screenPos.z = z;
                transform.position = screenPos;

            }

        }

        public void Appear()
        {
            this.gameObject.SetActive(true);
            // The object is activated first because a coroutine cannot start on an inactive
            // object.
            StartCoroutine(_Appear());
        }

        IEnumerator _Appear()
        {
            moveTo.MoveTo(transformOutCart.position, moveTo.time, IMoveTo.Mode.World);
            while(moveTo.IsMoving)
            {
                yield return null;
            }
            Interactable = true;
        }

        public void Disappear()
        {
            this.gameObject.SetActive(false);
            Interactable = false;
            this.transform.position = transformInCart.position;
        }
    }
}
