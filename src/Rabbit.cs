/*
 * Plays one house animal's actions as DragonBones clips in coroutines. _MoveOut walks it to
 * outPoint and then enables clicks. Clicking plays its sound and interact clip, and BeFeed plays
 * eat for preferFood or dislike otherwise. PlayAction halts whichever action is running before
 * starting the next, so they never overlap.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public class Rabbit : AnimalInHouse
    {
        #region 动画名称 name of animation 
        /// <summary>
        /// 默认状态
        /// </summary>
        private const string standAnimaionName = "2";
        /// <summary>
        /// 走
        /// </summary>
        private const string walkAnimationName = "1";
        /// <summary>
        /// 吃
        /// </summary>
        private const string eatAnimationName = "4";
        /// <summary>
        /// 不喜欢
        /// </summary>
        private const string dislikeAnimationName = "5";
        /// <summary>
        /// 互动
        /// </summary>
        private const string interactAnimationName = "3";
        #endregion

        public DragonBones.UnityArmatureComponent dragonbone;

        public IMoveTo moveTo;

        public Transform outPoint;
        public float moveSpeed;

        private bool isFed;
        /// <summary>
        /// False by default, so clicks do nothing until _MoveOut completes. Eating and disliking
        /// switch it off too.
        /// </summary>
        private bool isInteractable;

        private IEnumerator currentAction;//当前执行的动作, the current action that the animal is doing 

        public override bool IsFed
        {
            get
            {
                return isFed;
            }
        }

        private void OnMouseDown()
        {
            if (!isInteractable)
                return;
            Interact();
        }

        private void Interact()
        {
            PlayAction(_Interact());
        }

        private void PlayAction(IEnumerator action)
        {
            // Halting the previous action first stops a suspended coroutine from resuming later
            // and resetting the clip or isInteractable under the new one.
            if (currentAction != null)
                StopCoroutine(currentAction);
            currentAction = action;
            StartCoroutine(currentAction);
        }

        public override void BeFeed(FoodToFeed food)
        {
            if (food.foodType == preferFood)
            {
                // Setting isFed before eating makes IsFed true at once, even if the clip is cut
                // short. This class never resets it.
                isFed = true;
                PlayAction(_Eat());
            }
            else
            {
                PlayAction(_Dislike());
            }
        }

        #region 动画相关 about animation

        private IEnumerator _WaitForAnimationComplete()
        {
            while (dragonbone.animation.isPlaying)
            {
                yield return null;
            }
        }

        protected override IEnumerator _Dislike()
        {
            dogCart.FeedWrong();
            isInteractable = false;
            dragonbone.animation.Play(dislikeAnimationName, 1);
            yield return _WaitForAnimationComplete();
            dragonbone.animation.Play(standAnimaionName, -1);
            isInteractable = true;
        }

        protected override IEnumerator _Eat()
        {
            isInteractable = false;
            // The eat clip plays once, then again with count -1. Clicks stay disabled afterwards
            // until a later _Dislike or _MoveOut sets isInteractable true.
            dragonbone.animation.Play(eatAnimationName, 1);
            yield return _WaitForAnimationComplete();
            dragonbone.animation.Play(eatAnimationName, -1);
            isInteractable = false;
        }

        protected override IEnumerator _Interact()
        {
            // Clicks remain enabled here, so a new click restarts the interaction. The old sound
            // is stopped first.
            AudioPlayer.GetInstance().StopAudio(this);
            AudioPlayer.GetInstance().PlayAudio(this, audioAnimal);
            dragonbone.animation.Play(interactAnimationName, 1);
            yield return _WaitForAnimationComplete();
            dragonbone.animation.Play(standAnimaionName, -1);
        }
        #endregion

        public override IEnumerator _MoveOut()
        {
            // Move time is planar distance divided by moveSpeed. For example, 8 units at speed 4
            // gives 2 seconds.
            var time = Vector2.Distance(transform.position, outPoint.position) / moveSpeed;
            // The walk clip loops for the whole move.
            dragonbone.animation.Play(walkAnimationName, -1);
            moveTo.MoveTo(outPoint.position, time, IMoveTo.Mode.World);
            while (moveTo.IsMoving)
                yield return null;
            dragonbone.animation.Play(standAnimaionName, -1);
            isInteractable = true;
        }
    }
}
