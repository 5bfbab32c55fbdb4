/*
 * Pools droppings. SetOnPosition uses this object if it is hidden, otherwise the first hidden copy
 * in shitCopies, otherwise a new clone added to the list. It places that object at the sheep's
 * position and asks the broom for a cleaning hint there. Clear only hides the object, so it can be
 * reused.
 */
namespace privetia
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// NOTE: 自动啊生成多个屎
    /// </summary>
    public class Shit : MonoBehaviour
    {
        private List<Shit> shitCopies = new List<Shit>();
        public List<Shit> Shits
        {
            get
            {
                return shitCopies;
            }
        }

        private SheepInFence currentOwner;
        public SheepInFence CurrentOwner
        {
            get
            {
                return currentOwner;
            }
        }

        public Broom broom;

        public void SetOnPosition(SheepInFence owner, Vector2 position)
        {
            Shit shit = this;
            if (gameObject.activeSelf)
            {
                shit = FindAnother();
            }
            shit.currentOwner = owner;
            shit.transform.position = position;
            shit.gameObject.SetActive(true);

            broom.TipCleanShit(position);
        }

        private Shit FindAnother()
        {
            for (int i = 0; i < shitCopies.Count; i++)
            {
                if (!shitCopies[i].gameObject.activeSelf)
                    return shitCopies[i];
            }
            // A clone starts with its own empty list, so only the original tracks copies.
            Shit copy = Instantiate(this);
            shitCopies.Add(copy);
            return copy;
        }

        /// <summary>
        /// 打扫屎
        /// </summary>
        public void Clear()
        {
            gameObject.SetActive(false);
        }
    }
}
