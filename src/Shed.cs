/*
 * A shed that feeds out grass while the mouse holds it. Start shows a hint from the shed to the
 * first sheep; a press shows the grass at the cursor, drags move it, and release hides it.
 * GrassForSheeps does the feeding.
 */
using UnityEngine;

namespace privetia
{
    //羊圈
    public class Shed : MonoBehaviour
    {
        public GameObject grasses;      //草
        public SheepInFence[] sheeps;

        // Start is called before the first frame update
        void Start()
        {
            // No once-only flag here, so the hint shows every time this Start runs.
            TipHand.GetInstance().TipSlideParabolic(transform.position,sheeps[0].transform.position,2f, -2f,2,2f,0.5f);
        }

        private void OnMouseDown()
        {
            // Moves the grass before activating it, so it appears at the cursor and not where it
            // was last left.
            OnMouseDrag();
            grasses.SetActive(true);
        }

        //鼠标拖动跟随
        private void OnMouseDrag()
        {
            //让草跟随鼠标
            float z = grasses.transform.position.z;
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the grass's own z.
            mousePosition.z = z;
            grasses.transform.position = mousePosition;
        }

        private void OnMouseUp()
        {
            // If a sheep already ate, the grass has hidden itself, and this changes nothing.
            grasses.SetActive(false);
        }
    }
}
