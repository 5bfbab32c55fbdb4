/*
 * Reuses item bubbles: Get reactivates the first stored bubble or instantiates one under the pool,
 * and Throw deactivates a bubble and stores it for later.
 */
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class ItemBubblePool : MonoBehaviour
    {
        public ItemBubble bubblePrefab;
        public List<ItemBubble> bubbles = new List<ItemBubble>();

        public ItemBubble Get()
        {
            ItemBubble itemBubble = null;
            if (bubbles.Count > 0)
            {
                itemBubble = bubbles[0];
                bubbles.RemoveAt(0);
                itemBubble.gameObject.SetActive(true);
            }
            else
            {
                // A new instance keeps the prefab's own active state.
                itemBubble = Instantiate(bubblePrefab, transform);
            }
            return itemBubble;
        }
        public void Throw(ItemBubble bubble)
        {
            bubble.gameObject.SetActive(false);
            bubbles.Add(bubble);
        }
    }
}
