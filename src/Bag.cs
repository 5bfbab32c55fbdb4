/*
 * Counts wool put into a bag, firing the Add animator trigger and a sound on each addition, and
 * moves the bag to showPosition when Show is called.
 */
using UnityEngine;

namespace privetia
{
    public class Bag : MonoBehaviour
    {
        public Animator animator;

        public IMoveTo moveTo;

        public int maxWoolNbr;
        public Vector2 showPosition;
        private int woolNbr;

        public AudioClip audioAdd;

        private int triggerHash = Animator.StringToHash("Add");

        public bool IsFull
        {
            get
            {
                // The bag is full once the count reaches the maximum. With maxWoolNbr 3, the third
                // AddWool makes this true. AddWool keeps counting past it.
                return woolNbr >= maxWoolNbr;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // Editor-only aid: a red line from the bag to where Show sends it.
            Gizmos.DrawLine(transform.position, showPosition);
        }

        public void Show()
        {
            moveTo.MoveTo(showPosition, moveTo.time, IMoveTo.Mode.World);
        }

        public void AddWool()
        {
            woolNbr++;
            PlayAddAnimation();
            PlayAddAudio();
        }

        private void PlayAddAnimation()
        {
            animator.SetTrigger(triggerHash);
        }

        private void PlayAddAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAdd);
        }
    }
}
