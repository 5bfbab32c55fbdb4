/*
 * Pickups a crow can carry. Each has an icon for its bubble and an Apply that acts on delivery,
 * giving the spread-arrow fire mode, one heart, or extra score.
 */
using UnityEngine;

namespace privetia
{
    public abstract class Item
    {
        public abstract Sprite SpriteIcon { get; }

        public abstract void Apply();
    }

    public class ItemBranchArrow : Item
    {
        protected ControlArea controlArea;
        protected Sprite spriteIcon;

        private float duration;
        /// <summary>
        /// The private parameterless constructors leave the public ones, which take every
        /// dependency, as the only way to build an item.
        /// </summary>
        private ItemBranchArrow() { }

        public ItemBranchArrow(ControlArea controlArea, Sprite spriteIcon, float duration)
        {
            this.controlArea = controlArea;
            this.spriteIcon = spriteIcon;
            this.duration = duration;
        }

        public override Sprite SpriteIcon => spriteIcon;

        public override void Apply()
        {
            // A new FireModBranch is built on each Apply, so its duration is timed from the moment
            // of delivery, and a second pickup restarts it.
            controlArea.SetFireMod(new FireModBranch(controlArea, duration));
        }
    }

    public class ItemHealth : Item
    {
        protected DogHealth dogHealth;
        protected Sprite spriteIcon;
        private ItemHealth() { }

        public ItemHealth(DogHealth dogHealth, Sprite spriteIcon)
        {
            this.dogHealth = dogHealth;
            this.spriteIcon = spriteIcon;
        }

        public override Sprite SpriteIcon => spriteIcon;

        public override void Apply()
        {
            // If no heart is missing, AddHeart returns false and the item has no effect.
            dogHealth.AddHeart();
        }
    }

    public class ItemSomeMeat : Item
    {
        protected ScoreControler scoreControler;
        protected Sprite spriteIcon;
        protected int score;
        private ItemSomeMeat() { }
        public ItemSomeMeat(ScoreControler scoreControler, Sprite spriteIcon, int score)
        {
            this.spriteIcon = spriteIcon;
            this.scoreControler = scoreControler;
            this.score = score;
        }

        public override Sprite SpriteIcon => spriteIcon;

        public override void Apply()
        {
            scoreControler.AddScore(score);
        }
    }
}
