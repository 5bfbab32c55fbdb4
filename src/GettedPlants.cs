/*
 * A harvested plant that the player drags to a basket. On each drag frame it follows the pointer
 * at its own depth. Once its 2D distance to the basket falls below detectRange, it fills the
 * basket, hides itself and locks as set. Releasing it before then throws it back to its start
 * position along a parabola. HarvestLogic polls IsSeted to learn when every plant has been placed.
 */
using UnityEngine;

namespace privetia
{
	public class GettedPlants : MonoBehaviour
	{
		public IParabolicTo parabolicTo;
		public Basket targetBasket;
		public float detectRange;
		public AudioClip audioPopBack;
		public AudioClip audioSet;
		private Vector3 orgPosition;
        private bool isSeted = false;

        public bool IsSeted
        {
            get { return isSeted; }
        }

		private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(targetBasket.transform.position, detectRange);
		}

        private void Start()
        {
			orgPosition = transform.position;
        }

        private void OnMouseDrag()
        {
            if (isSeted)
            {
                return;
            }
            float z = transform.position.z;
            Vector3 pickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pickPos.z = z;
            transform.position = pickPos;
            if (IsInRange())
            {
				targetBasket.BeFull();
				gameObject.SetActive(false);
				isSeted = true;
                AudioPlayer.GetInstance().PlayAudio(this, audioSet);
            }
        }

        private bool IsInRange()
        {
			// The Vector2 conversion drops z, so only x and y count; for example (1,0,5) against
			// (0,0,0) gives a distance of 1.
			return Vector2.Distance(transform.position, targetBasket.transform.position) < detectRange;
        }

        private void OnMouseUp()
        {
            if (isSeted)
            {
                return;
            }
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
        }
    }
}
