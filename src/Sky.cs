/*
 * Waits for a click on the sky. _WaitForClickOrTimeOut clears the click flag and shows the tip
 * hand at clickGuidePosition. It ends on the first OnMouseDown or after time seconds, whichever
 * comes first, and then stops the hint.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class Sky : MonoBehaviour
	{
		private bool isClick = false;
		public Vector2 clickGuidePosition;

		private void OnDrawGizmosSelected()
		{
            Gizmos.color = Color.red;
			Gizmos.DrawSphere(clickGuidePosition, 0.1f);
		}

		private void OnMouseDown()
		{
			isClick = true;          
        }

		public IEnumerator _WaitForClickOrTimeOut(float time) 
		{
            isClick = false;
            float timer = 0;
            TipHand.GetInstance().TipClick(clickGuidePosition);
            while (isClick == false && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
			}
            TipHand.GetInstance().Stop();
        }
	}
}
