/*
 * Horse bathing actor built on AnimalInBath. WalkIn resets the wash timer, walks from the start
 * point to walkInPosition and then allows interaction; WalkOut stops interaction and walks to
 * walkOutPosition. Actions share currentCoroutine, and each new action stops the previous one.
 * Tools set the five step flags and call the Increase and Decrease methods, which pass the amount
 * to every ParticleCountCtrl in the matching array. While the horse is in position, Update counts
 * wash time and at intervals hints at the first unfinished step.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
    public class HorseInBath : AnimalInBath
    {
        /// <summary>
        /// DragonBones animation names; they must match the names in the armature's data.
        /// </summary>
        private const string normalAnimationName = "6";
        private const string walkAnimationName = "1";
        private const string showerAnimationName = "7";
        private const string interactAnimationName = "3";

        public DragonBones.UnityArmatureComponent dragonbone;
        public IMoveTo moveTo;
        public ParticleCountCtrl[] foams;
        public ParticleCountCtrl[] waters;
        public ParticleCountCtrl[] liquids;

        public Vector2 walkInPosition;
        public Vector2 walkOutPosition;
        public float moveSpeed;

        private Vector2 orgPosition;
        private IEnumerator currentCoroutine;
        private bool isInteractable;
        private bool isInPosition;

        /// <summary>
        /// The pose to return to after a tap or a walk. It switches between normal and shower, so a
        /// tap during showering goes back to the shower pose.
        /// </summary>
        private string idleAnimationName = normalAnimationName;

        private float washTime;
        private float tipTimer;
        private bool isWashed;

        public override bool Shampooed { get; set; }

        public override bool Brushed { get; set; }

        public override bool Showered { get; set; }

        public override bool Blowed { get; set; }

        public override bool Raged { get; set; }

        public override bool IsInPosition
        {
            get
            {
                return isInPosition;
            }
        }

        public override bool IsWashOk
        {
            get
            {
                // Completion needs both the minimum time and all five flags, while IsWashed
                // depends on time alone.
                return washTime > MINWASHTIME
                    && Shampooed
                    && Brushed
                    && Showered
                    && Blowed
                    && Raged;
            }
        }

        public override bool IsWashed
        {
            get
            {
                return isWashed;
            }
        }

        void Start()
        {
            orgPosition = transform.position;
        }

        private void OnMouseDown()
        {
            Interact();
        }

        public override void Idle()
        {
            dragonbone.animation.Play(idleAnimationName, -1);
        }

        public override void Interact()
        {
            // Ignores taps until the walk-in has finished, and again from the moment the walk-out
            // starts.
            if (!isInteractable)
                return;

            StopAction(currentCoroutine);
            currentCoroutine = _Interact();
            StartCoroutine(currentCoroutine);
        }

        private void StopAction(IEnumerator action)
        {
            if (action != null)
                StopCoroutine(action);
        }

        private IEnumerator _Interact()
        {
            dragonbone.animation.Play(interactAnimationName, 1);

            // Waits for the tap animation to end before restoring the idle pose.
            while (dragonbone.animation.isPlaying)
                yield return null;

            dragonbone.animation.Play(idleAnimationName, -1);

            Idle();
        }

        public override void Shower()
        {
            // Stops any walk or tap coroutine first, so that it cannot overwrite the shower
            // animation when it finishes.
            StopAction(currentCoroutine);
            dragonbone.animation.Play(showerAnimationName, -1);
            idleAnimationName = showerAnimationName;
        }

        public override void OffShower()
        {
            StopAction(currentCoroutine);
            dragonbone.animation.Play(normalAnimationName, -1);
            idleAnimationName = normalAnimationName;
        }

        public override void WalkIn()
        {
            StopAction(currentCoroutine);

            currentCoroutine = _WalkIn();
            StartCoroutine(currentCoroutine);
        }

        public override void WalkOut()
        {
            StopAction(currentCoroutine);

            currentCoroutine = _WalkOut();
            StartCoroutine(currentCoroutine);
        }

        private IEnumerator _WalkIn()
        {
            washTime = 0;

            idleAnimationName = normalAnimationName;

            // Snaps back to the recorded start, so each walk-in follows the same path even after a
            // walk-out has moved the horse away.
            transform.position = orgPosition;

            dragonbone.animation.Play(walkAnimationName, -1);

            yield return _MoveTo(walkInPosition);

            dragonbone.animation.Play(idleAnimationName, -1);

            isInteractable = true;

            // Set last, so Update starts counting wash time only after the horse arrives.
            isInPosition = true;
        }

        private IEnumerator _WalkOut()
        {
            // Cleared before moving, so the wash and hint timers and taps stop at once.
            isInPosition = false;
            isInteractable = false;

            dragonbone.animation.Play(walkAnimationName, -1);

            yield return _MoveTo(walkOutPosition);

            dragonbone.animation.Play(idleAnimationName, -1);
        }

        private IEnumerator _MoveTo(Vector2 targetPosition)
        {
            // Duration is distance divided by speed, which keeps the pace constant. For example, 6
            // units at speed 2 takes 3 s. A moveSpeed of 0 gives an infinite duration.
            float time = Vector2.Distance(transform.position, targetPosition) / moveSpeed;

            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);

            // Checks the mover every frame until it reports that it has arrived.
            while (moveTo.IsMoving)
                yield return null;
        }

        public override void DecreaseFoams(float count)
        {
            for (int i = 0; i < foams.Length; i++)
            {
                foams[i].Decrease(count);
            }
        }

        public override void DecreaseLiquid(float count)
        {
            for (int i = 0; i < liquids.Length; i++)
            {
                liquids[i].Decrease(count);
            }
        }

        public override void IncreaseWater(float count)
        {
            for (int i = 0; i < waters.Length; i++)
            {
                waters[i].Increase(count);
            }
        }

        public override void IncreaseLiquid(float count)
        {
            for (int i = 0; i < liquids.Length; i++)
            {
                liquids[i].Increase(count);
            }
        }

        public override void DecreaseWater(float count)
        {
            for (int i = 0; i < waters.Length; i++)
            {
                waters[i].Decrease(count);
            }
        }

        /// <summary>
        /// Hints at the first unfinished step in a fixed order: shower, shampoo, brush, rag, then
        /// fan. When all steps are done, it does nothing. The tool references are inherited from
        /// the base class.
        /// </summary>
        private void Tip()
        {
            if (!Showered)
            {
                shower.Tip();
            }
            else if (!Shampooed)
            {
                shampoo.Tip();
            }
            else if (!Brushed)
            {
                brush.Tip();
            }
            else if (!Raged)
            {
                rag.Tip();
            }
            else if (!Blowed)
            {
                fan.Tip();
            }
        }

        private void Update()
        {
            if (isInPosition)
            {
                // washTime keeps growing past the threshold. isWashed, once true, stays true even
                // after a later WalkIn resets washTime.
                washTime += Time.deltaTime;

                if (washTime > MINWASHTIME)
                {
                    isWashed = true;
                }

                tipTimer += Time.deltaTime;

                // tipTimer is reset only here, never on walk-in, so time left over from one visit
                // carries into the next.
                if (tipTimer > TIPTIME)
                {
                    tipTimer = 0;

                    Tip();
                }
            }
        }
    }
}
