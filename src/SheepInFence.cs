/*
 * Controls one sheep in the pen: its animations, its movement inside activeRect, drag and drop by
 * the player, and its timed needs. Each public behavior runs as the single current coroutine
 * through StartAction, which stops the previous one. Most behaviors end by invoking Idle, so the
 * sheep keeps moving. Two background coroutines started in Start wait for the drink and shit
 * timers and hold off while another event runs or the heart is full. They then hand the sheep to
 * the bowl or start Shit. Shearing sets state to Bared, which swaps the stand, walk, drink, eat
 * and unhappy animations to bare variants.
 */
namespace privetia
{
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.Events;

    public class SheepInFence : MonoBehaviour
    {
        private const string standAnimationName = "stand";
        private const string walkAnimationName = "walk";
        private const string drinkAnimationName = "drink";
        private const string eatAnimationName = "eat";
        private const string unhappyStandAnimationName = "unhappy_stand";
        private const string happyAnimationName = "happy";
        private const string angryAnimationName = "angry";
        private const string angryRunAnimationName = "angry_run";
        private const string shitAnimationName = "shit";
        private const string shitAfterAnimationName = "shit_stand";
        private const string shaveReadyAnimationName = "shaving_stand";
        private const string shaveAnimationName = "shaving";
        private const string standBareAnimationName = "stand_bare";
        private const string walkBareAnimationName = "walk_bare";
        private const string drinkBareAnimationName = "drink_bare";
        private const string eatBareAnimationName = "eat_bare";
        private const string unhappyStandBareAnimationName = "unhappy_stand_bare";

        /// <summary>
        /// With a full heart the sheep stands normally. Otherwise it looks unhappy once either the
        /// drink timer or the eat timer has run down to zero or below.
        /// </summary>
        private string StandAnimationName
        {
            get
            {
                if (state == State.Normal)
                {
                    if (heart.IsMax) return standAnimationName;
                    if (IfWannaDrink() || IfWannaEat()) return unhappyStandAnimationName;
                    return standAnimationName;
                }
                else
                {
                    if (heart.IsMax) return standBareAnimationName;
                    if (IfWannaDrink() || IfWannaEat()) return unhappyStandBareAnimationName;
                    return standBareAnimationName;
                }
            }
        }

        private string WalkAnimationName
        {
            get
            {
                return state == State.Normal ? walkAnimationName : walkBareAnimationName;
            }
        }

        private string DrinkAnimationName
        {
            get
            {
                return state == State.Normal ? drinkAnimationName : drinkBareAnimationName;
            }
        }

        private string EatAnimationName
        {
            get
            {
                return state == State.Normal ? eatAnimationName : eatBareAnimationName;
            }
        }

        private string UnhappyStandAnimationName
        {
            get
            {
                return state == State.Normal ? unhappyStandAnimationName : unhappyStandBareAnimationName;
            }
        }

        /// <summary>
        /// Cleared while the sheep is busy pooping, being shorn or walking to the bowl, so mouse
        /// input and eat requests are ignored.
        /// </summary>
        private bool interactable = true;
        public bool Interactabel
        {
            get
            {
                return interactable;
            }
            set
            {
                interactable = value;
            }
        }

        /// <summary>
        /// Raised every drag frame, with the dragged sheep as argument.
        /// </summary>
        public class OnSheepDrag : UnityEvent<SheepInFence>
        {

        }

        public enum Direction
        {
            Left,
            Right,
        }

        public enum State
        {
            Normal,
            Bared,
        }

        public DragonBones.UnityArmatureComponent dragonbone;
        public IMoveTo moveTo;
        public IParabolicTo parabolicTo;
        public IScaleTo scaleTo;
        public OnSheepDrag onSheepDrag = new OnSheepDrag();

        public State state;
        public Direction defaultDirection;

        /// <summary>
        /// World-space area the sheep may wander, run or be dropped into; the gizmo draws its
        /// outline.
        /// </summary>
        public Rect activeRect;
        public float walkSpeed;
        public float runSpeed;

        public float pickUpHight;
        public Vector2 pickUpScale;

        public Transform transformEat;
        public Transform transformShit;
        public Transform transformBody;
        public Transform transformWool;

        public GrassFeeded grass;
        public Shit shit;
        public FlyHeart flyHeart;
        public Rain rain;
        public Heart heart;
        public WaterBowl waterBowl;
        public ShavedWools wools;

        public float eatCoolDown;
        private float eatTimer;

        public float drinkCoolDown;
        /// <summary>
        /// Starts at 10, so the first drink need comes about 10 seconds in rather than on the first
        /// frame. The eat and shit timers start at zero, though Start resets the shit timer.
        /// </summary>
        private float drinkTimer = 10;

        public float shitCoolDown;
        private float shitTimer;

        public AudioClip audioDropDown;

        /// <summary>
        /// Built fresh on each read, so the choice between running and walking follows the rain at
        /// the moment a behavior ends.
        /// </summary>
        public UnityAction Idle
        {
            get
            {
                return rain.IsRaining ? new UnityAction(RunAround) : new UnityAction(WalkAround);
            }
        }

        /// <summary>
        /// Set during a drag, a poop or a bowl trip; the need coroutines wait while it is set, so
        /// they do not start another event on top of one.
        /// </summary>
        private bool isOnEvent;
        public bool IsOnEvent
        {
            get
            {
                return isOnEvent;
            }
            set
            {
                isOnEvent = value;
            }
        }

        /// <summary>
        /// The coroutine StartAction last started; it is stopped before a new one begins and when
        /// the sheep is picked up.
        /// </summary>
        private IEnumerator currentAction;
        /// <summary>
        /// Scale recorded at Start; OnMouseUp restores its magnitude after the pick-up scale.
        /// </summary>
        private Vector2 orgScale;


        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(activeRect.min, activeRect.min + new Vector2(activeRect.width, 0));
            Gizmos.DrawLine(activeRect.min, activeRect.min + new Vector2(0, activeRect.height));
            Gizmos.DrawLine(activeRect.max, activeRect.max - new Vector2(activeRect.width, 0));
            Gizmos.DrawLine(activeRect.max, activeRect.max - new Vector2(0, activeRect.height));
        }

        private void Start()
        {
            orgScale = transform.localScale;

            // A landing after a throw arrives here and resumes idling.
            parabolicTo.onMoveFinished.AddListener(OnParabolicCallBack);

            Idle.Invoke();

            ResetShitTimer();
            StartCoroutine(_EventShit());
            StartCoroutine(_EventDrink());
        }

        private void OnParabolicCallBack()
        {
            // A landing is handled only while the sheep is interactable; otherwise isOnEvent is
            // left as it is.
            if (interactable == false) return;

            PlayAudioDropDown();
            Idle.Invoke();
            isOnEvent = false;
        }

        private void PlayAudioDropDown()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDropDown);
        }



        private void OnMouseDown()
        {
            // All three mouse handlers are gated by interactable, so a busy sheep cannot be picked
            // up.
            if (interactable == false) return;

            isOnEvent = true;
            grass.Hide();
            // Picking up cancels the current action and any move or arc in flight. isOnEvent holds
            // the need timers back until landing.
            StopAction(currentAction);

            moveTo.Stop();
            parabolicTo.Stop();

            // 表现为不开心
            dragonbone.animation.Play(UnhappyStandAnimationName, -1);

            // TrimScale keeps the current facing sign on the pick-up scale.
            scaleTo.ScaleTo(TrimScale(pickUpScale), parabolicTo.time);
        }

        private void OnMouseDrag()
        {
            if (interactable == false) return;

            float orgZ = transform.position.z;
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeps the sheep's own depth instead of the depth ScreenToWorldPoint returns.
            position.z = orgZ;
            transform.position = position;

            onSheepDrag.Invoke(this);
        }

        private void OnMouseUp()
        {
            if (interactable == false) return;

            // 表现为理想状态
            dragonbone.animation.Play(StandAnimationName, -1);

            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The drop point sits pickUpHight below the pointer and is then clamped into
            // activeRect. Example: with the pointer at y 2 and pickUpHight 0.5, the target is y
            // 1.5, raised to activeRect's yMin if that is lower.
            Vector2 pickUpPostion = mousePosition - new Vector2(0, pickUpHight);
            Vector2 targetPosition = TrimPosition(pickUpPostion);
            // 修改朝向
            SetMoveDirection(targetPosition);
            // 抛物线上升并下降
            parabolicTo.ParabolicTo(targetPosition, parabolicTo.time, parabolicTo.gravity);

            Vector2 targetScale = TrimScale(orgScale);
            // 整体变小
            scaleTo.ScaleTo(targetScale, parabolicTo.time/2);
        }

        /// <summary>
        /// Returns targetScale with x's sign replaced by the current facing. Example: facing
        /// negative, an input of (1.2, 1.2) gives (-1.2, 1.2).
        /// </summary>
        private Vector2 TrimScale(Vector2 targetScale)
        {
            Vector2 scale = targetScale;
            float absScaleX = Mathf.Abs(scale.x);
            scale.x = transform.localScale.x > 0 ? absScaleX : -absScaleX;
            return scale;
        }

        private Vector2 TrimPosition(Vector2 targetPosition)
        {
            Vector2 position = targetPosition;
            position.x = Mathf.Clamp(position.x, activeRect.min.x, activeRect.max.x);
            position.y = Mathf.Clamp(position.y, activeRect.min.y, activeRect.max.y);
            return position;
        }

        /// <summary>
        /// 设置朝向为期望方向
        /// </summary>
        public void SetDirection(Direction direction)
        {
            // Facing is the sign of localScale.x: positive means defaultDirection, negative the
            // other way. The magnitude is kept.
            Vector3 localScale = transform.localScale;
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

        private void StartAction(IEnumerator action)
        {
            StopAction(currentAction);
            currentAction = action;
            StartCoroutine(currentAction);
        }

        /// <summary>
        /// Stops currentAction, whatever is passed in, and also hides the grass.
        /// </summary>
        private void StopAction(IEnumerator action)
        {
            if (currentAction != null)
            {
                StopCoroutine(currentAction);
            }

            grass.Hide();
        }

        /// <summary>
        /// 站立
        /// </summary>
        public void Stand()
        {
            StartAction(_Stand());
        }
        /// <summary>
        /// Plays the stand loop and ends without invoking Idle, so the sheep stays still until
        /// something else starts an action.
        /// </summary>
        private IEnumerator _Stand()
        {
            dragonbone.animation.Play(StandAnimationName, -1);
            yield return null;
        }

        /// <summary>
        /// 喝水
        /// </summary>
        public void Drink()
        {
            StartAction(_Drink());
        }
        private IEnumerator _Drink()
        {
            // Plays the drink animation twice, then returns to idling once it stops.
            dragonbone.animation.Play(DrinkAnimationName, 2);
            while (dragonbone.animation.isPlaying) yield return null;
            Idle.Invoke();
        }

        /// <summary>
        /// 游走 用于低优先级事件进行移动
        /// </summary>
        public void WalkTo(Vector2 targetPosition)
        {
            StartAction(_WalkTo(targetPosition));
        }
        private IEnumerator _WalkTo(Vector2 targetPosition)
        {
            SetMoveDirection(targetPosition);
            yield return _MoveTo(targetPosition, WalkAnimationName, walkSpeed);
            Idle.Invoke();
        }

        private IEnumerator _MoveTo(Vector2 targetPosition, string moveAnimationName, float moveSpeed)
        {
            // 朝向
            SetMoveDirection(targetPosition);

            // 行走
            if (dragonbone.animation.lastAnimationName != moveAnimationName)
                dragonbone.animation.Play(moveAnimationName, -1);
            // Duration is distance divided by speed. Example: 3 units at walkSpeed 1.5 take 2
            // seconds.
            float time = Vector2.Distance(transform.position, targetPosition) / moveSpeed;
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);
            while (moveTo.IsMoving) yield return null;

            // 到达后站立不动
            dragonbone.animation.Play(StandAnimationName, -1);
        }

        /// <summary>
        /// 设置朝向到期望点
        /// </summary>
        public void SetMoveDirection(Vector2 moveToPosition)
        {
            // An equal x counts as moving left.
            if (moveToPosition.x > transform.position.x)
            {
                SetDirection(Direction.Right);
            }
            else
            {
                SetDirection(Direction.Left);
            }
        }

        /// <summary>
        /// 奔跑 用于高优先级事件进行移动
        /// </summary>
        public void RunTo(Vector2 targetPosition)
        {
            StartAction(_RunTo(targetPosition));
        }
        /// <summary>
        /// Uses the angry run animation at runSpeed, for urgent moves.
        /// </summary>
        private IEnumerator _RunTo(Vector2 targetPosition)
        {
            // 行跑
            SetMoveDirection(targetPosition);
            yield return _MoveTo(targetPosition, angryRunAnimationName, runSpeed);
            Idle.Invoke();
        }

        /// <summary>
        /// 随机寻找一个没人的位置
        /// </summary>
        public Vector2 GetRandomPosition()
        {
            // Picks x and y independently and uniformly within activeRect.
            Vector2 targetPosition = Vector2.zero;
            targetPosition.x = UnityEngine.Random.Range(activeRect.xMin, activeRect.xMax);
            targetPosition.y = UnityEngine.Random.Range(activeRect.yMin, activeRect.yMax);
            return targetPosition;
        }

        /// <summary>
        /// 吃草 高优先级事件
        /// </summary>
        public void EatGrass()
        {
            if (interactable)
            {
                // The heart reward and cooldown apply only when the eat timer has run out; eating
                // still plays during cooldown. Example: eatCoolDown 20 gives hearts at most once
                // per 20 seconds.
                if (eatTimer <= 0)
                {
                    eatTimer = eatCoolDown;
                    flyHeart.FlyToHeart(transform.position, 10);
                }
                StartAction(_EatGrass());
            }
        }
        private IEnumerator _EatGrass()
        {
            moveTo.Stop();

            grass.Show();
            WaitForSeconds delay = new WaitForSeconds(0.5f);
            // Two bites. Each plays the eat animation once, removes a portion of grass half a
            // second in, then waits for the animation to end.
            for (int i = 0; i < 2; i++)
            {
                dragonbone.animation.Play(EatAnimationName, 1);
                yield return delay;
                grass.EatOne();
                while (dragonbone.animation.isPlaying) yield return null;
            }
            grass.Hide();

            Idle.Invoke();
        }

        /// <summary>
        /// 拉屎 高优先级事件
        /// </summary>
        public void Shit()
        {
            StartAction(_Shit());
        }
        private IEnumerator _Shit()
        {
            // Blocks dragging and the need loops for the whole sequence; both are restored only
            // after the dropping is placed.
            isOnEvent = true;
            interactable = false;

            moveTo.Stop();
            dragonbone.animation.Play(shitAnimationName, 1);

            // 播放拉屎动画
            while (dragonbone.animation.isPlaying) yield return null;
            dragonbone.animation.Play(shitAfterAnimationName, 2);

            // 拉完屎后 播放屎后站立动画 且进行扫屎提示
            while (dragonbone.animation.isPlaying) yield return null;

            shit.SetOnPosition(this, transformShit.position);

            WalkTo(GetRandomPosition());

            interactable = true;
            isOnEvent = false;
        }

        public void WalkAround()
        {
            StartAction(_WalkAround());
        }
        private IEnumerator _WalkAround()
        {
            dragonbone.animation.Play(StandAnimationName, -1);
            // Stands for a random 5 to 10 seconds before each wander.
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
            yield return _MoveTo(GetRandomPosition(), WalkAnimationName, walkSpeed);
            Idle.Invoke();
        }

        public void RunAround()
        {
            StartAction(_RunAround());
        }
        private IEnumerator _RunAround()
        {
            // No pause here, so while it rains one run follows another.
            yield return _MoveTo(GetRandomPosition(), angryRunAnimationName, runSpeed);
            Idle.Invoke();
        }

        public void BeShave()
        {
            StartAction(_BeShave());
        }
        private IEnumerator _BeShave()
        {
            // Faces left for both shearing clips, and waits out each clip's duration instead of
            // polling isPlaying.
            interactable = false;
            SetDirection(Direction.Left);
            dragonbone.animation.Play(shaveReadyAnimationName, 1);
            yield return new WaitForSeconds(dragonbone.animation.animations[shaveReadyAnimationName].duration);
            dragonbone.animation.Play(shaveAnimationName, 1);
            yield return new WaitForSeconds(dragonbone.animation.animations[shaveAnimationName].duration);
            // From here on the stand, walk, drink, eat and unhappy names resolve to bare variants.
            state = State.Bared;
            interactable = true;
            wools.SetOnPosition(transformWool.position);
            Stand();
            // Disabling the collider ends mouse input for this sheep after shearing.
            GetComponent<Collider2D>().enabled = false;
        }

        private bool IfWannaDrink()
        {
            if (drinkTimer <= 0) return true;
            return false;
        }

        private bool IfWannaEat()
        {
            if (eatTimer <= 0) return true;
            return false;
        }

        /// <summary>
        /// Each timer counts down by frame time and stops once it reaches zero or below, so it may
        /// end slightly negative.
        /// </summary>
        private void UpdateTimers()
        {
            if (eatTimer > 0) eatTimer -= Time.deltaTime;
            if (drinkTimer > 0) drinkTimer -= Time.deltaTime;
            if (shitTimer > 0) shitTimer -= Time.deltaTime;
        }

        public void ResetDrinkTimer()
        {
            drinkTimer = drinkCoolDown;
        }

        public void ResetShitTimer()
        {
            shitTimer = shitCoolDown;
        }

        /// <summary>
        /// 喝水事件
        /// </summary>
        private IEnumerator _EventDrink()
        {
            while (true)
            {
                // Waits until the drink timer has expired, no event is running and the heart is
                // not full. The bowl then takes over and the timer is reset. Example:
                // drinkCoolDown 30 gives at least 30 seconds between trips.
                while (drinkTimer > 0 || isOnEvent || heart.IsMax)
                {
                    yield return null;
                }
                waterBowl.Drink(this);
                ResetDrinkTimer();
                yield return null;
            }
        }

        /// <summary>
        /// 拉屎事件
        /// </summary>
        private IEnumerator _EventShit()
        {
            while (true)
            {
                // Same gating as the drink loop, driven by shitTimer.
                while (shitTimer > 0 || isOnEvent || heart.IsMax)
                {
                    yield return null;
                }
                Shit();
                ResetShitTimer();
                yield return null;
            }
        }

        private void Update()
        {
            UpdateTimers();
        }

        /// <summary>
        /// Forwarded to the armature so SheepsSorting can layer the two sheep.
        /// </summary>
        public int SortingOrder
        {
            get
            {
                return dragonbone.sortingOrder;
            }
            set
            {
                dragonbone.sortingOrder = value;
            }
        }
    }
}
