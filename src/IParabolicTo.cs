/*
 * Moves its transform from its current world position to a 2D target along an arc, keeping z. The
 * x and y values are lerped toward the target while a projectile-style offset v*t + g*t*t/2 is
 * added to y. The launch speed is chosen so that the offset returns to zero when the lerp
 * completes. A new call replaces a running arc, and Stop cancels it without firing onMoveFinished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class IParabolicTo : MonoBehaviour
    {
        public Vector2 targetPosition;
        public float time = 0.5f;
        public float gravity = -10;
        public bool playOnStart;

        private bool isMoving;
        public bool IsMoving => isMoving;

        public UnityEvent onMoveFinished = new UnityEvent();

        private IEnumerator currentMoveCoroutine;

        /// <summary>
        /// 以默认参数移动
        /// </summary>
        public void Play()
        {
            ParabolicTo(targetPosition, time, gravity);
        }

        public void Stop()
        {
            if (isMoving)
            {
                StopCoroutine(currentMoveCoroutine);
                isMoving = false;
            }
        }

        /// <summary>
        /// 以联系的间接性曲线移动
        /// </summary>
        public void ParabolicTo(Vector2 targetPosition, float time, float gravity)
        {
            if (isMoving)
            {
                StopCoroutine(currentMoveCoroutine);
            }
            currentMoveCoroutine = _ParabolicTo(targetPosition, time, gravity);
            StartCoroutine(currentMoveCoroutine);
        }

        /// <summary>
        /// 以联系的间接性曲线移动
        /// </summary>
        private IEnumerator _ParabolicTo(Vector2 targetPosition, float time, float gravity)
        {
            isMoving = true;
            // Solving v*t + g*t*t/2 = 0 gives a landing time of 2|v/g|, which equals time for this
            // v. For example, time 2 and gravity -2 give v = 2, totalTime = 2 and a peak 1 unit
            // above the straight path at t = 1. A positive gravity makes a dip instead.
            float verticalVelocity = -gravity * time / 2;
            float totalTime = ParabolicTime(verticalVelocity, gravity);
            float timer = 0;
            float oldPosZ = transform.position.z;
            Vector2 oldPosition = transform.position;
            while (targetPosition != (Vector2)transform.position)
            {
                Vector3 newPosition = Vector2.Lerp(oldPosition, targetPosition, timer / totalTime);
                newPosition.z = oldPosZ;
                newPosition.y += ParabolicCurve(verticalVelocity, gravity, timer);
                transform.position = newPosition;
                timer += Time.deltaTime;
                yield return null;
            }
            isMoving = false;
            onMoveFinished.Invoke();
        }

        private float ParabolicCurve(float velocity, float gravity, float timePosition)
        {
            // Past the landing time the offset is held at 0, so the last frame sits exactly on the
            // lerped target and the loop can end.
            if (timePosition >= ParabolicTime(velocity, gravity)) return 0;
            return velocity * timePosition + 0.5f * gravity * timePosition * timePosition;
        }

        private float ParabolicTime(float velocity, float gravity)
        {
            // v*g is positive only when time is negative, and in that case the arc never lands.
            if (velocity * gravity > 0) return float.PositiveInfinity;
            return 2 * Mathf.Abs(velocity / gravity);
        }

        private void Start()
        {
            if (playOnStart)
            {
                ParabolicTo(targetPosition, time, gravity);
            }
        }
    }
}
