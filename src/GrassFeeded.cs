using UnityEngine;

namespace privetia
{
    /// <summary>
    /// The grass a sheep eats from, shown at its mouth for one meal. Each bite hides the next
    /// tuft in array order; Hide puts the grass away, and may be called while it is already hidden.
    /// </summary>
    public class GrassFeeded : MonoBehaviour
    {
        public GameObject[] tufts;      //一口一撮草

        /// <summary>
        /// Index of the next tuft to eat; Show resets it, so every meal starts from full grass.
        /// </summary>
        private int eatenNbr;

        public void Show()
        {
            eatenNbr = 0;
            for (int i = 0; i < tufts.Length; i++)
                tufts[i].SetActive(true);
            gameObject.SetActive(true);
        }

        public void EatOne()
        {
            // Bites beyond the tufts leave the grass as it is.
            if (eatenNbr < tufts.Length)
                tufts[eatenNbr++].SetActive(false);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
