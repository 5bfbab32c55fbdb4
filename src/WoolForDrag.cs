using UnityEngine;

namespace privetia
{
    /// <summary>
    /// Wool the player drags into a machine: dropped within detectRange of targetPosition it is
    /// put in, dropped short it hops back to where the scene placed it.
    /// </summary>
    public abstract class WoolForDrag : MonoBehaviour
    {
        public IParabolicTo parabolicTo;
        public Vector2 targetPosition;
        public float detectRange;
        public AudioClip audioPopBack;

        /// <summary>
        /// Scene position captured in Start; a short drop hops back here.
        /// </summary>
        private Vector2 startPosition;

        private void Start()
        {
            startPosition = transform.position;
        }

        /// <summary>
        /// A wool caught while hopping back stops there and follows the finger.
        /// </summary>
        private void OnMouseDown()
        {
            parabolicTo.Stop();
        }

        private void OnMouseDrag()
        {
            float z = transform.position.z;
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = z;
            transform.position = mousePosition;
        }

        private void OnMouseUp()
        {
            if (Vector2.Distance(transform.position, targetPosition) < detectRange)
            {
                PutIn();
            }
            else
            {
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
            }
        }

        /// <summary>
        /// Called once the wool is dropped in the machine's range.
        /// </summary>
        protected abstract void PutIn();
    }
}
