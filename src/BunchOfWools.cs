/*
 * Pops the wool bunch into view and waits for it to be taken. _WaitForGet plays the pop-up sound,
 * activates the object, starts a TipHand click hint on it and checks each frame until Get has set
 * isGetted. A click only sets the Animator's "Get" bool.
 */
namespace privetia
{
    using System.Collections;
    using UnityEngine;

    public class BunchOfWools : MonoBehaviour
    {
        public AudioClip audioPopUp;
        public AudioClip audioGet;

        public Animator animator;

        private bool isGetted;

        private void OnMouseDown()
        {
            animator.SetBool("Get", true);
        }

        public IEnumerator _WaitForGet()
        {
            PopUp();
            TipHand.GetInstance().TipClick(gameObject);
            while (isGetted == false)
            {
                yield return null;
            }

            // Reached only after Get has run; ends the hint started above.
            TipHand.GetInstance().Stop();
        }

        private void PopUp()
        {

            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp);
            gameObject.SetActive(true);
        }

        public void Get()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGet);
            isGetted = true;
        }
    }
}
