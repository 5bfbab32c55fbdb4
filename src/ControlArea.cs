using UnityEngine;

namespace privetia
{
    /// <summary>
    /// The part of the screen where the player aims, as with a bow: press, pull back and let go.
    /// The dog turns its arrow against the pull, and the fire mode shoots from the arrow slot the
    /// other way from the pull at arrowSpeed. A pull shorter than minPullDistance shoots nothing.
    /// Input counts only between Play and Stop.
    /// </summary>
    public class ControlArea : MonoBehaviour
    {
        public ShootingDog dog;
        public ArrowPool arrowPool;

        public float arrowSpeed = 15f;
        public float minPullDistance = 0.3f;

        private FireMod fireMod;
        private bool isPlaying;
        private bool isAiming;
        private Vector2 pressPosition;

        private Vector2 PointerPosition
        {
            get
            {
                return Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }

        /// <summary>
        /// Back to one arrow a shot.
        /// </summary>
        public void Clear()
        {
            SetFireMod(new FireModNormal(this));
        }

        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// An aim under way is dropped, so its release shoots nothing.
        /// </summary>
        public void Stop()
        {
            isPlaying = false;
            isAiming = false;
        }

        /// <summary>
        /// The triple shot powers the dog up until the mode goes back to one arrow.
        /// </summary>
        public void SetFireMod(FireMod fireMod)
        {
            this.fireMod = fireMod;
            if (fireMod is FireModBranch)
            {
                dog.PlayPowerUpEffect();
                dog.PlayAudioPowerUp();
            }
            else
            {
                dog.StopPowerUpEffect();
            }
        }

        private void OnMouseDown()
        {
            if (!isPlaying)
            {
                return;
            }
            isAiming = true;
            pressPosition = PointerPosition;
            // The swipe hint shown at the start stays until the player's first press.
            TipHand.GetInstance().Stop();
            dog.Ready();
        }

        private void OnMouseDrag()
        {
            if (isAiming)
            {
                dog.SetDragonBoneArrowDirection(pressPosition - PointerPosition);
            }
        }

        private void OnMouseUp()
        {
            if (!isAiming)
            {
                return;
            }
            isAiming = false;
            var pull = pressPosition - PointerPosition;
            if (pull.magnitude < minPullDistance)
            {
                dog.Stand();
                return;
            }
            fireMod.Fire(dog.slotArrow.position, pull.normalized * arrowSpeed);
        }
    }
}
