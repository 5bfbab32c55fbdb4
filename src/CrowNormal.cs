/*
 * Drives one pooled crow. It flies straight at moveSpeed and then either reaches its target, runs
 * away after throwing its meat, or is shot and falls along a parabola. Movement goes through the
 * moveTo and parabolicTo movers, whose finish events carry the callers' callbacks. The crow
 * returns itself to the CrowPool through Recycle, after first leaving the CrowControler's current
 * list. isHited and the collider together decide whether a hit counts, and Clear resets them, the
 * word, the item and leftover finish listeners when a crow is reused.
 */
using DragonBones;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class CrowNormal : Crow
    {
        private const string flyMeatAnimation = "flying_meat";
        private const string flyAnimation = "flying";
        private const string hitAnimation = "flying_hit";
        private const string throwMeatAnimation = "throw";

        public ShootingDog dog;
        public CrowControler crowControler;
        public CrowPool crowPool;
        public ItemBubblePool itemBubblePool;
        public ScoreControler scoreControler;
        public UnityArmatureComponent dragonbone;
        public IMoveTo moveTo;
        public IParabolicTo parabolicTo;
        public Collider2D collider;
        public SpriteRenderer spriteRendererWord;
        public Direction defaultDirection = Direction.Right;
        public ParticleSystem effectHited;
        public int emitNumber;
        public float bornProtectTime = 1f;

        // move speed
        public float moveSpeed;
        // score
        public int score;
        //audio
        public AudioClip[] audioCrows;
        // state
        protected bool isHited;
        //item
        protected Item itemTaked;

        #region properties
        //order
        public override int Order
        {
            get
            {
                return dragonbone.sortingOrder;
            }
            set
            {
                // The word sprite is kept one sorting order above the armature so it draws on top
                // of it; Order 5 puts the word at 6.
                dragonbone.sortingOrder = value;
                spriteRendererWord.sortingOrder = value + 1;
            }
        }

        public override float MoveSpeed
        {
            get
            {
                return moveSpeed;
            }

            set
            {
                moveSpeed = value;
            }
        }

        public override bool IsHited
        {
            get
            {
                return isHited;
            }
        }

        protected float RunawaySpeed
        {
            get
            {
                // Running away is twice as fast as normal flight: moveSpeed 3 gives 6 units per
                // second.
                return moveSpeed * 2f;
            }
        }

        #endregion


        public override void SetVisable(bool value)
        {
            // Only the armature object is hidden, not the crow's own object, and the collider
            // follows it so a hidden crow cannot be hit.
            dragonbone.gameObject.SetActive(value);
            SetHitable(value);
        }


        /// <summary>
        /// The coroutines and the movers are stopped before the crow goes back to the pool, so a
        /// birth-protection or runaway coroutine, or the end of a flight, cannot act on a crow that
        /// is about to be reused.
        /// </summary>
        public override void Kill()
        {
            StopAllCoroutines();
            moveTo.Stop();
            parabolicTo.Stop();
            Recycle();
        }

        public override void SetWord(Sprite sprite)
        {
            spriteRendererWord.enabled = true;
            spriteRendererWord.sprite = sprite;
        }
        protected void UnSetWord()
        {
            spriteRendererWord.enabled = false;
        }

        public override void SetItem(Item item)
        {
            itemTaked = item;
        }
        protected void UnSetItem()
        {
            itemTaked = null;
        }

        protected void ApplyItem()
        {

            // A crow with no item does nothing here, so Runaway and BeHited can call ApplyItem
            // without checking.
            if (itemTaked == null)
            {
                return;
            }

            var itemBubble = itemBubblePool.Get();
            itemBubble.SetSprite(itemTaked.SpriteIcon);

            // The bubble flies from the crow to where the item's effect shows: the dog for the
            // arrow spread, the score counter for meat, and the dog's hearts for anything else.
            // Apply is handed to the bubble as its callback rather than called here.
            if (itemTaked is ItemBranchArrow)
            {
                itemBubble.FlyTo(transform.position, dog.transform.position, itemTaked.Apply);
            }
            else if (itemTaked is ItemSomeMeat)
            {
                itemBubble.FlyTo(transform.position, scoreControler.scoreCounter.transform.position, itemTaked.Apply);
            }
            else
            {
                itemBubble.FlyTo(transform.position, dog.dogHealth.transform.position, itemTaked.Apply);
            }


        }

        // 重置
        public override void Clear()
        {
            // The Recycle listener that BeHited adds to the parabola mover is removed here; left
            // in place, a later fall would run it once more for every earlier life and throw the
            // crow into the pool repeatedly.
            isHited = false;
            UnSetWord();
            UnSetItem();
            ClearOnMovementFinishListener();
            StartCoroutine(_BornProtect());
        }

        /// <summary>
        /// Keeps the collider off for bornProtectTime seconds, 1 by default, after a reset, so a
        /// freshly placed crow cannot be hit at once.
        /// </summary>
        private IEnumerator _BornProtect()
        {
            SetHitable(false);
            yield return new WaitForSeconds(bornProtectTime);
            SetHitable(true);
        }
        // 取消移动完成的监听
        protected void ClearOnMovementFinishListener()
        {
            parabolicTo.onMoveFinished.RemoveAllListeners();
            moveTo.onMoveFinished.RemoveAllListeners();
        }


        public override void FlyTo(Vector2 targetPosition, UnityAction callback)
        {
            OrientateTo(targetPosition);

            dragonbone.animation.Play(flyMeatAnimation, -1);

            // Flight time is distance over speed, so speed stays constant: 10 units at moveSpeed 2
            // takes 5 seconds. Old finish listeners are removed first so only this flight's
            // callback fires, and a null callback leaves none.
            var time = Vector2.Distance(targetPosition, transform.position) / moveSpeed;
            moveTo.onMoveFinished.RemoveAllListeners();
            if (callback != null)
            {
                moveTo.onMoveFinished.AddListener(callback);
            }
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);
        }

        public override void Runaway(Vector2 targetPosition, UnityAction callback)
        {
            StartCoroutine(_Runaway(targetPosition, callback));
        }

        private IEnumerator _Runaway(Vector2 targetPosition, UnityAction callback)
        {
            // isHited is set first so OnTriggerEnter2D ignores a fleeing crow; the item and score
            // are then delivered and the collider turned off.
            isHited = true;
            ApplyItem();
            AddScore();

            SetHitable(false);

            OrientateTo(targetPosition);

            dragonbone.animation.Play(throwMeatAnimation, 1);


            // The throw animation plays once while the crow moves at RunawaySpeed: 12 units at
            // moveSpeed 3 takes 12 / 6 = 2 seconds.
            var time = Vector2.Distance(targetPosition, transform.position) / RunawaySpeed;
            moveTo.onMoveFinished.RemoveAllListeners();
            if (callback != null)
            {
                moveTo.onMoveFinished.AddListener(callback);
            }
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);

            // The move runs on its own; this loop only waits for the one-shot throw animation to
            // end before switching to the plain flying animation.
            while (dragonbone.animation.isPlaying)
            {
                yield return null;
            }
            dragonbone.animation.Play(flyAnimation, -1);
        }

        protected void OrientateTo(Vector2 orientatePosition)
        {
            // A target exactly level in x counts as left.
            if (orientatePosition.x > transform.position.x)
            {
                SetDirection(Direction.Right);
            }
            else
            {
                SetDirection(Direction.Left);
            }
        }
        protected void SetDirection(Direction direction)
        {
            var localScale = transform.localScale;
            // The sign of scale x encodes facing relative to defaultDirection; taking Abs first
            // makes repeated calls give the same result, e.g. default Right, x 1.5, facing Left
            // gives -1.5 however often it is called.
            if (direction == defaultDirection)
            {
                localScale.x = Mathf.Abs(localScale.x);
            }
            else
            {
                localScale.x = -Mathf.Abs(localScale.x);
            }
            transform.localScale = localScale;
        }


        /// <summary>
        /// A hit cancels the straight flight and drops the crow along a parabola to 2 units left
        /// and 7 down of where it was hit, using the mover's own time and gravity. Recycle waits on
        /// the parabola's finish, so the crow returns to the pool only when the fall ends, while
        /// the callback runs at once.
        /// </summary>
        public override void BeHited(UnityAction callback)
        {
            isHited = true;
            SetHitable(false);

            dragonbone.animation.Play(hitAnimation, 1);

            moveTo.Stop();

            //parabolic
            var offset = new Vector2(-2f, -7f);
            parabolicTo.onMoveFinished.AddListener(Recycle);
            parabolicTo.ParabolicTo((Vector2)transform.position + offset, parabolicTo.time, parabolicTo.gravity);
            if (callback != null)
            {
                callback();
            }

            PlayHitedEffect();
            PlayHitedAudio();
            ApplyItem();
        }

        protected void SetHitable(bool value)
        {
            collider.enabled = value;
        }

        protected void PlayHitedEffect()
        {
            effectHited.transform.position = transform.position;
            effectHited.Emit(emitNumber);
        }
        public override void Recycle()
        {

            // The crow leaves the controller's list before the pool hides it and stores it for
            // reuse.
            RemoveFromCurrentCrowList();
            crowPool.Throw(this);
        }

        protected void RemoveFromCurrentCrowList()
        {
            crowControler.RemoveFromCurrentList(this);
        }


        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Any trigger contact counts while not yet hit; AddScore is the callback, so the score
            // is added at the moment of the hit.
            if (!isHited)
            {
                BeHited(AddScore);
            }
        }

        protected void AddScore()
        {
            scoreControler.AddScore(score);
        }
        protected void PlayHitedAudio()
        {
            // Random.Range with int bounds excludes the upper bound, so any clip in audioCrows can
            // be picked.
            AudioPlayer.GetInstance().PlayAudio(this, audioCrows[Random.Range(0, audioCrows.Length)]);
        }
    }
}
