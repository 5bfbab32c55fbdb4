/*
 * Stone-throwing variant of the normal crow: during each flight it drops one stone partway along,
 * and a hit or a runaway cancels that pending throw. The flight runs as a coroutine kept in
 * currentFlyingCoroutine so a new flight, a hit or a runaway can stop it. Stones come from the
 * StonePool and call Damage when they land, passing stoneDamage to the ScoreControler's AddDamage.
 */
using DragonBones;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class CrowStone : CrowNormal
    {
        private const string flyAnimation = "flying2_boss";
        private const string flyStoneAnimaion = "flying1_boss";
        private const string throwStoneAnimaion = "throw_boss";
        private const string hitAnimation = "hit_boss";
        private const string runAwayAnimation = "flying3_boss";

        public StonePool stonePool;
        public Transform stonePoint;
        public int stoneDamage;

        [Range(0f, 1f)]
        public float throwStonePercent;
        public int stoneSortingOrder;

        protected IEnumerator currentFlyingCoroutine;

        public override void FlyTo(Vector2 targetPosition, UnityAction callback)
        {
            // Stopping the previous flight first keeps two pending stone throws from running at
            // once.
            StopFlyingCoroutine();
            currentFlyingCoroutine = _FlyTo(targetPosition, callback);
            StartCoroutine(currentFlyingCoroutine);
        }

        private IEnumerator _FlyTo(Vector2 targetPosition, UnityAction callback)
        {
            OrientateTo(targetPosition);
            dragonbone.animation.Play(flyStoneAnimaion, -1);

            var time = Vector2.Distance(targetPosition, transform.position) / moveSpeed;
            moveTo.onMoveFinished.RemoveAllListeners();
            if (callback != null)
            {
                moveTo.onMoveFinished.AddListener(callback);
            }
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);

            var timer = 0f;
            // The stone is thrown after a fixed share of the flight time: a 4 second flight with
            // throwStonePercent 0.25 throws after about 1 second, counted frame by frame. At 0 the
            // loop is skipped and the throw starts at once.
            var throwStoneTime = time * throwStonePercent;
            while (timer < throwStoneTime)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            // The stone starts at stonePoint and lands 1 unit right and 4 down of the crow's
            // position at that moment.
            var offset = new Vector2(1f, -4f);

            yield return _ThrowStone((Vector2)transform.position + offset, Vector3.one, Damage);

        }

        protected IEnumerator _ThrowStone(Vector2 targetPosition, Vector3 stoneScale, UnityAction stoneHited)
        {
            dragonbone.animation.Play(throwStoneAnimaion, 1);
            // 这个动作大约浪费了0.2s的时间 因此减去
            float animationReviseTime = 0.2f;
            yield return new WaitForSeconds(animationReviseTime);
            // Damage reaches the stone as its landing callback; FallingStone adds it to its
            // parabola's finish event.
            stonePool.Get().ThrowOut(stoneScale, stonePoint.position, targetPosition, stoneSortingOrder, stoneHited);

            while (dragonbone.animation.isPlaying)
            {
                yield return null;
            }
            dragonbone.animation.Play(flyAnimation, -1);
        }

        private void Damage()
        {
            scoreControler.AddDamage(stoneDamage);
        }


        public override void Runaway(Vector2 targetPosition, UnityAction callback)
        {
            StartCoroutine(_Runaway(targetPosition, callback));
        }

        private IEnumerator _Runaway(Vector2 targetPosition, UnityAction callback)
        {
            isHited = true;
            // The flight coroutine and the straight move are stopped before anything else, so a
            // pending stone cannot be thrown while the crow flees.
            StopFlyingCoroutine();
            moveTo.Stop();
            AddScore();
            ApplyItem();

            SetHitable(false);

            OrientateTo(targetPosition);

            dragonbone.animation.Play(hitAnimation, 1);


            var time = Vector2.Distance(targetPosition, transform.position) / RunawaySpeed;
            moveTo.onMoveFinished.RemoveAllListeners();
            if (callback != null)
            {
                moveTo.onMoveFinished.AddListener(callback);
            }
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);

            while (dragonbone.animation.isPlaying)
            {
                yield return null;
            }
            dragonbone.animation.Play(runAwayAnimation, -1);
        }

        protected void StopFlyingCoroutine()
        {
            if (currentFlyingCoroutine!=null)
            {
                StopCoroutine(currentFlyingCoroutine);
            }
        }

        public override void BeHited(UnityAction callback)
        {
            isHited = true;

            StopFlyingCoroutine();
            SetHitable(false);

            dragonbone.animation.Play(runAwayAnimation, 1);

            moveTo.Stop();

            //parabolic
            var offset = new Vector2(-2f, -6f);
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

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Unlike the normal crow, a trigger hit passes no callback, so hitting a stone crow
            // adds no score directly; only a carried item is delivered.
            if (!isHited)
            {
                BeHited(null);
            }
        }
    }
}
