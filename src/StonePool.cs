/*
 * Recycles FallingStone instances. Throw deactivates a stone and appends it to the list. Get takes
 * and reactivates the oldest one, and instantiates a new child of this object only when the list
 * is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class StonePool : MonoBehaviour
    {
        public FallingStone stonePrefab;

        public List<FallingStone> stones = new List<FallingStone>();

        public FallingStone Get()
        {
            FallingStone stone = null;
            if (stones.Count > 0)
            {
                // Taking index 0 makes the pool first-in first-out, and RemoveAt(0) shifts the
                // remaining entries down.
                stone = stones[0];
                stones.RemoveAt(0);
                stone.gameObject.SetActive(true);
            }
            else
            {
                stone = Instantiate(stonePrefab, transform);
            }
            return stone;
        }

        public void Throw(FallingStone stone)
        {
            stone.gameObject.SetActive(false);
            stones.Add(stone);
        }
    }
}
