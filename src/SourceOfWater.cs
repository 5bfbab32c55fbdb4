/*
 * Runs the same click-or-timeout wait as the sky, but the tip hand points at this object's own
 * position. Because isClick is reset first, clicks made before the call do not count.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class SourceOfWater : MonoBehaviour
	{
		private bool isClick = false;

		private void OnMouseDown()
		{
			isClick = true;
        }

		public IEnumerator _WaitForClickOrTimeOut(float time) 
		{
            isClick = false;
            float timer = 0;
            TipHand.GetInstance().TipClick(transform.position);
            while (isClick == false && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
			}
            TipHand.GetInstance().Stop();
        }
	}
}
