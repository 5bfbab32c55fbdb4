/*
 * Runs one house animal through DragonBones clips driven by coroutines. _MoveOut walks and scales
 * it to outPoint, then unlocks clicks. A click plays its sound and interact clip, and BeFeed plays
 * eat for preferFood or dislike otherwise. Every action passes through PlayAction, so only one
 * runs at a time and a new one cuts the last short.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public class Cow : AnimalInHouse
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
        public IScaleTo scaleTo;

        public Transform outPoint;
        public float moveSpeed;

        private bool isFed;
        /// <summary>
        /// Starts false, so clicks are ignored until _MoveOut finishes. _Eat and _Dislike clear it
        /// while their one-shot clip plays.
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
            // Stopping the stored action first keeps two coroutines from driving the armature at
            // once. Otherwise an older action's tail could switch back to stand or reset
            // isInteractable during the new one.
            if (currentAction != null)
                StopCoroutine(currentAction);
            currentAction = action;
            StartCoroutine(currentAction);
        }

        public override void BeFeed(FoodToFeed food)
        {
            if (food.foodType == preferFood)
            {
                // isFed is set before the clip, so IsFed reads true at once even if eating is cut
                // off. This class never clears it.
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
            dragonbone.animation.Play(eatAnimationName, 1);
            yield return _WaitForAnimationComplete();
            dragonbone.animation.Play(standAnimaionName, -1);
            isInteractable = true;
        }

        protected override IEnumerator _Interact()
        {
            // Stopping this animal's audio first keeps repeated clicks from stacking sounds.
            // isInteractable stays true here, so each click restarts the action.
            AudioPlayer.GetInstance().StopAudio(this);
            AudioPlayer.GetInstance().PlayAudio(this, audioAnimal);
            dragonbone.animation.Play(interactAnimationName, 1);
            yield return _WaitForAnimationComplete();
            dragonbone.animation.Play(standAnimaionName, -1);
        }
        #endregion

        public override IEnumerator _MoveOut()
        {
            // Duration comes from distance over speed, ignoring z. For example, 6 units at
            // moveSpeed 2 gives 3 seconds. The scale and move tweens share it, so they end
            // together.
            var time = Vector2.Distance(transform.position, outPoint.position) / moveSpeed;
            dragonbone.animation.Play(walkAnimationName, -1);
            scaleTo.ScaleTo(Vector2.one, time);
            moveTo.MoveTo(outPoint.position, time, IMoveTo.Mode.World);
            while (moveTo.IsMoving)
                yield return null;
            dragonbone.animation.Play(standAnimaionName, -1);
            isInteractable = true;
        }
    }
}
