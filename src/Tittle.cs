/*
 * The static flag survives scene loads, so the title shows only on the first Start. Later loads
 * hide it at once and open the selection panel, while OnButtonStart opens the panel with an
 * animation and click.
 */
using UnityEngine;

namespace privetia
{
    public class Tittle : MonoBehaviour
    {
        static bool isShowed = false;

        public Animator animator;
        public GameObject selects;

        public AudioClip aduioClick;

        int startTrigger = Animator.StringToHash("Start");

        private void Start()
        {
            if(isShowed == false)
            {
                isShowed = true;
                return;
            }
            gameObject.SetActive(false);
            selects.SetActive(true);
        }

        public void OnButtonStart()
        {
            selects.SetActive(true);
            animator.SetTrigger(startTrigger);

            AudioPlayer.GetInstance().PlayAudio(this, aduioClick);
        }
    }
}
