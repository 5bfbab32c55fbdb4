/*
 * Clickable animal sign: a caller yields on _WaitForClickOrTimeOut, which enables the collider,
 * shows a tapping-hand hint and returns on the first click or when the time runs out, then
 * disables the collider again.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public class AnimalBrand : MonoBehaviour
    {
        public Collider2D collider;
        public WordPanel.Words animalName;

        private bool isClick;

        private void OnMouseDown()
        {
            isClick = true;
        }

        public void SetInteractable(bool value)
        {
            collider.enabled = value;
        }

        public IEnumerator _WaitForClickOrTimeOut(float time)
        {
            SetInteractable(true);
            isClick = false;
            float timer = 0.0f;
            TipHand.GetInstance().TipClick(transform.position, 3f, -1, 0.2f, 4f);
            // Ends on whichever comes first; with time 5 and no click, it ends after about 5 s of
            // summed frame time.
            while (!isClick && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            TipHand.GetInstance().Stop();
            SetInteractable(false);
        }

    }
}
