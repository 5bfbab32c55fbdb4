// Stand-in for the DragonBones Unity runtime (UnityArmatureComponent); not DragonBones' code.
// Nothing is drawn: the component keeps the animation playing and the slots' displays.
using System;
using UnityEngine;

namespace DragonBones
{
    /// <summary>An armature on a GameObject, with its animation player.</summary>
    public class UnityArmatureComponent : MonoBehaviour, IEngineComponent
    {
        private Animation player;
        private Armature skeleton;
        private int order;

        public Animation animation
        {
            get
            {
                if (player == null) player = new Animation { owner = this };
                return player;
            }
        }

        public Armature armature
        {
            get
            {
                if (skeleton == null) skeleton = new Armature();
                return skeleton;
            }
        }

        public int sortingOrder
        {
            get { return order; }
            set { order = value; }
        }

        internal override string Describe() { return animation.Describe() + armature.Describe(); }

        void IEngineComponent.Tick(float deltaTime) { animation.AdvanceTime(deltaTime); }
        void IEngineComponent.Deactivated() { }
    }
}
