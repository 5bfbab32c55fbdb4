/*
 * Starts the happy animation and moves the dog to targetPosition in world space over the mover's
 * configured time.
 */
using UnityEngine;

namespace privetia
{
    public class DogInBath : MonoBehaviour
    {
        private const string happyAnimationName = "happy";

        public DragonBones.UnityArmatureComponent dragonbone;
        public IMoveTo moveTo;
        public Vector2 targetPosition;

        public void Show()
        {
            dragonbone.animation.Play(happyAnimationName, -1);
            moveTo.MoveTo(targetPosition, moveTo.time, IMoveTo.Mode.World);
        }
    }
}
