using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    /// <summary>
    /// What CrowControler, CrowPool and CrowsArmada ask of every crow: it is drawn in an order,
    /// flies at a speed, may carry a word and an item, can be hit, can run away, and goes back to
    /// its pool when its flight ends.
    /// </summary>
    public abstract class Crow : MonoBehaviour
    {
        public abstract int Order { get; set; }

        public abstract float MoveSpeed { get; set; }

        public abstract bool IsHited { get; }

        public abstract void SetVisable(bool value);

        public abstract void Kill();

        public abstract void SetWord(Sprite sprite);

        public abstract void SetItem(Item item);

        /// <summary>
        /// Makes a crow taken from the pool new again: not hit, no word, no item.
        /// </summary>
        public abstract void Clear();

        public abstract void FlyTo(Vector2 targetPosition, UnityAction callback);

        public abstract void Runaway(Vector2 targetPosition, UnityAction callback);

        public abstract void BeHited(UnityAction callback);

        public abstract void Recycle();
    }
}
