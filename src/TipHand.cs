/*
 * Shows on-screen hints with a hand: a repeated click at a point, or a straight or arced slide
 * that leaves a particle trail. The first TipHand to wake becomes the shared instance. Every
 * public Tip method except TipSlideCurve first calls Stop, so only one hint runs at a time. It
 * then starts an outer coroutine that waits the start delay and repeats a single-pass coroutine
 * times times, forever when times is negative, with the loop delay between passes. Slides hand the
 * motion to IParabolicTo or IMoveTo and watch their IsMoving.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
    [RequireComponent(typeof(IParabolicTo), typeof(IMoveTo))]
    public class TipHand : MonoBehaviour
    {
        public GameObject hand;
        public Animator handAnimator;
        public IParabolicTo parabolicTo;
        public IMoveTo moveTo;
        public ParticleSystem effectClick;
        public ParticleSystem effectTrail;
        public Color emitColor;
        public float emitDelay = 0.1f;
        /// <summary>
        /// One WaitForSeconds is reused for the 0.2-second pause before and after every slide.
        /// </summary>
        private WaitForSeconds shortDelay = new WaitForSeconds(0.2f);

        private IEnumerator currentCoroutine;
        private static TipHand _instance = null;

        public bool IsActing { get { return isActing; } }

        private bool isActing;

        /// <summary>
        /// 获取 TipHand 实例
        /// </summary>
        public static TipHand GetInstance()
        {
            // Returns null until a TipHand has run Awake.
            return _instance;
        }

        private void Awake()
        {
            // Any later TipHand destroys its whole GameObject and leaves the first one registered.
            if(_instance != null)
            {
                Destroy(gameObject);
            }
            else
            {
                _instance = this;
            }
        }

        /// <summary>
        /// 停止 上一次提示的动作，清空动画，并隐藏自身
        /// </summary>
        public void Stop()
        {
            // Resets everything a hint can leave running: the repeat coroutine, the click
            // particles, the hand object and both movers.
            if (currentCoroutine != null)
            {
                StopCoroutine(currentCoroutine);
            }
            effectClick.Stop();
            effectClick.Clear();
            hand.SetActive(false);
            parabolicTo.Stop();
            moveTo.Stop();
            isActing = false;
        }

        /// <summary>
        /// 在指定位置 显示点击提示动画
        /// </summary>
        /// <param name="position">位置</param>
        /// <param name="time">持续时间，默认 = -1，表示不停止 ，持续播放；大于0 时 播放特定时间</param>
        /// <param name="times">点击次数，默认 = -1，表示不停止 ，持续播放；大于0 时 播放特定次数</param>
        /// <param name="startDelay">开始前延迟，<=0 为无延迟</param>
        /// <param name="loopDelay">循环延迟，<=0 为无延迟</param>
        public void TipClick(Vector2 position, float time = -1, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            // The coroutine is kept so that Stop can cancel it.
            currentCoroutine = _TipClickCoroutine(position, time, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        /// <summary>
        /// 在指定GameObject位置 显示点击提示动画
        /// </summary>
        /// <param name="go">gameObject</param>
        /// <param name="time">持续时间，默认 = -1，表示不停止 ，持续播放；大于0 时 播放特定时间</param>
        /// <param name="times">点击次数，默认 = -1，表示不停止 ，持续播放；大于0 时 播放特定次数</param>
        /// <param name="startDelay">开始前延迟，<=0 为无延迟</param>
        /// <param name="loopDelay">循环延迟，<=0 为无延迟</param>
        public void TipClick(GameObject go, float time = -1, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            currentCoroutine = _TipClickCoroutine(go, time, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        private IEnumerator _TipClickCoroutine(Vector2 position, float time = -1, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            // With times 0 the loop body never runs, and isActing goes back to false right after
            // the start delay.
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            // For example, times 3 and loopDelay 1 give three passes, each followed by a 1-second
            // wait, including the last one.
            while (times < 0 || i < times)
            {
                yield return _TipClick(position, time);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipClickCoroutine(GameObject go, float time = -1, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            while (times < 0 || i < times)
            {
                // The target's position is read at the start of each pass, so the hint follows the
                // object between passes but not within one.
                yield return _TipClick(go.transform.position, time);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipClick(Vector2 position, float time = -1)
        {
            hand.SetActive(true);
            handAnimator.SetBool("Click", true);
            // Moves the TipHand object itself to the point, not only the hand child.
            transform.position = position;
            effectClick.Play();
            // A time of 0 or less never finishes this pass, so the outer loop never counts up and
            // the hand keeps clicking until Stop. The times value only matters when time is
            // positive.
            if (time > 0)
            {
                yield return new WaitForSeconds(time);
            }
            else
            {
                while (true)
                {
                    yield return null;
                }
            }
            handAnimator.SetBool("Click", false);
            effectClick.Stop();
            hand.SetActive(false);
        }

        public void TipSlideParabolic(Vector2 from, Vector2 to, float time, float gravity, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            currentCoroutine = _TipSlideParabolicCoroutine(from, to, time, gravity, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        /// <summary>
        /// Unlike the Vector2 overload, this one defaults to a 2-second arc with gravity -2, which
        /// by IParabolicTo's formula peaks 1 unit above the straight path.
        /// </summary>
        public void TipSlideParabolic(GameObject go, Vector2 to, float time = 2f, float gravity = -2f, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            currentCoroutine = _TipSlideParabolicCoroutine(go, to, time, gravity, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        private IEnumerator _TipSlideParabolicCoroutine(Vector2 from, Vector2 to, float time, float gravity, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            while (times < 0 || i < times)
            {
                yield return _TipSlideParabolic(from, to, time, gravity);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipSlideParabolicCoroutine(GameObject go, Vector2 to, float time, float gravity, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            while (times < 0 || i < times)
            {
                yield return _TipSlideParabolic(go.transform.position, to, time, gravity);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipSlideParabolic(Vector2 from, Vector2 to, float time, float gravity)
        {
            hand.SetActive(true);
            // The hand is shown at the start point and held still for shortDelay before the arc
            // starts.
            transform.position = from;
            yield return shortDelay;
            // IsMoving turns true within this call, so the loop below sees the move in progress.
            parabolicTo.ParabolicTo(to, time, gravity);
            // The first direction is measured from the trail emitter's position, and each later
            // one from the previous hand position.
            Vector2 lastPosition = effectTrail.transform.position;
            WaitForSeconds emitWait = new WaitForSeconds(emitDelay);
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            // Because one emitDelay passes before the first check, an arc shorter than emitDelay
            // emits no trail particles.
            yield return emitWait;
            while (parabolicTo.IsMoving)
            {
                Vector2 direction = (Vector2)transform.position - lastPosition;
                lastPosition = transform.position;
                // LookRotation with up set to the travel direction gives a z angle measured from
                // straight up: 0 for an upward move and 270 for a rightward one. The negated angle
                // is used as the particle's rotation.
                emitParams.rotation = -Quaternion.LookRotation(Vector3.forward, direction.normalized).eulerAngles.z;
                emitParams.startColor = emitColor;
                // Emits one particle per emitDelay (0.1 seconds by default), tinted emitColor, so
                // a 2-second slide leaves about 20 marks.
                effectTrail.Emit(emitParams, 1);
                yield return emitWait;
            }
            // Holds the hand at the end point for shortDelay before hiding it.
            yield return shortDelay;
            hand.SetActive(false);
        }

        public void TipSlideLine(Vector2 from, Vector2 to, float time = 2f, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            currentCoroutine = _TipSlideLineCoroutine(from, to, time, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        public void TipSlideLine(GameObject go, Vector2 to, float time, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            Stop();
            currentCoroutine = _TipSlideLineCoroutine(go, to, time, times, startDelay, loopDelay);
            StartCoroutine(currentCoroutine);
        }

        private IEnumerator _TipSlideLineCoroutine(Vector2 from, Vector2 to, float time, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            while (times < 0 || i < times)
            {
                yield return _TipSlideLine(from, to, time);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipSlideLineCoroutine(GameObject go, Vector2 to, float time, int times = -1, float startDelay = 0, float loopDelay = 0)
        {
            isActing = true;
            WaitForSeconds delay = new WaitForSeconds(loopDelay);
            if (startDelay > 0)
            {
                yield return new WaitForSeconds(startDelay);
            }
            int i = 0;
            while (times < 0 || i < times)
            {
                yield return _TipSlideLine(go.transform.position, to, time);
                yield return delay;
                i++;
            }
            isActing = false;
        }

        private IEnumerator _TipSlideLine(Vector2 from, Vector2 to, float time)
        {
            hand.SetActive(true);
            transform.position = from;
            yield return shortDelay;
            // Uses the same trail logic as the arc, but the motion is a straight world-space move.
            moveTo.MoveTo(to, time, IMoveTo.Mode.World);
            Vector2 lastPosition = effectTrail.transform.position;
            WaitForSeconds emitWait = new WaitForSeconds(emitDelay);
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            yield return emitWait;
            while (moveTo.IsMoving)
            {
                Vector2 direction = (Vector2)transform.position - lastPosition;
                lastPosition = transform.position;
                emitParams.rotation = -Quaternion.LookRotation(Vector3.forward, direction.normalized).eulerAngles.z;
                emitParams.startColor = emitColor;
                effectTrail.Emit(emitParams, 1);
                yield return emitWait;
            }
            yield return shortDelay;
            hand.SetActive(false);
        }

        /// <summary>
        /// Each step gets time / (points.Length - 1). With 3 points and time 3, the two steps take
        /// 1.5 seconds each. This runs only when the caller yields it or passes it to
        /// StartCoroutine, and it does not set isActing.
        /// </summary>
        public IEnumerator TipSlideCurve(float time, params Vector2[] points)
        {
            // Fewer than two points yield nothing. Each segment is a full _TipSlideLine, so the
            // hand is shown again at each point. Every segment adds two 0.2-second pauses and at
            // least one emitDelay wait on top of its share of time.
            for (int i = 0; i + 1 < points.Length; i++)
            {
                yield return _TipSlideLine(points[i], points[i + 1], time / (points.Length - 1));
            }
        }
    }
}
