/*
 * A wheat stalk dragged out of a bunch for planting. Pressing shows the stalk and takes one from
 * bunchOfWheats, and dragging moves it. On release, landRight.BePlanted decides the outcome, and a
 * failed planting gives the stalk back. Either way, the stalk then hides and snaps back to its
 * start.
 */
using UnityEngine;

namespace privetia
{
	public class WheatForDrag : MonoBehaviour
	{
		public LandRight landRight;
		public BunchOfWheats bunchOfWheats;
		public SpriteRenderer spriteRenderer;
		private Vector3 orgPosition;

		private void Start()
		{
			orgPosition = transform.position;
		}

		private void OnMouseDown()
		{
			spriteRenderer.enabled = true;
			bunchOfWheats.PlantedWheat();
		}

		public void OnMouseDrag()
		{
			float z = transform.position.z;
			Vector3 pickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pickPos.z = z;
			transform.position = pickPos;
		}

		private void OnMouseUp()
		{
            if (!landRight.BePlanted(transform.position)) 
			{
				bunchOfWheats.DisPlantedWheat();
			}
            spriteRenderer.enabled = false;
            transform.position = orgPosition;
        }
	}
}
