using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// The dye machine: its slot takes a bottle and its dye shows that bottle's colour. The bottles
    /// stay still until it starts working and frees them for the player.
    /// </summary>
    public class ColorMachine : MonoBehaviour
    {
        public Transform transformBottleSet;
        public SpriteRenderer spDye;
        public ColorBottle[] colorBottles;

        public void SetColor(Color color)
        {
            spDye.color = color;
        }

        /// <summary>
        /// Frees every bottle; they stay free while colours are tried, and the next button leaves
        /// the scene, so nothing waits for this to finish.
        /// </summary>
        public IEnumerator _Work()
        {
            for (int i = 0; i < colorBottles.Length; i++)
            {
                colorBottles[i].Interactable = true;
            }
            yield break;
        }
    }
}
