/*
 * Moves its transform in a straight line to a 2D target over a set time, in world or local space,
 * keeping the z coordinate. Each call cancels any running move and starts a coroutine that lerps
 * from the position at the start. onMoveFinished fires when the target is reached, but not when
 * Stop cancels the move.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class IMoveTo : MonoBehaviour
    {
        public Vector2 targetPosition;
        public Mode mode;
        public float time = 0.5f;
        public bool playOnStart;

        public UnityEvent onMoveFinished = new UnityEvent();

        private bool isMoving;
        public bool IsMoving => isMoving;

        private IEnumerator currentMoveCoroutine;

        /// <summary>
        /// 以默认参数移动
        /// </summary>
        public void Play()
        {
            MoveTo(targetPosition, time, mode);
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
        /// 在time时间后移动到指定位置
        /// </summary>
        public void MoveTo(Vector2 targetPosition, float time, Mode mode = Mode.World)
        {
            if (isMoving)
            {
                StopCoroutine(currentMoveCoroutine);
            }
            currentMoveCoroutine = _MoveTo(targetPosition, time, mode);
            // StartCoroutine runs the body up to its first yield, so IsMoving is already true when
            // MoveTo returns.
            StartCoroutine(currentMoveCoroutine);
        }

        private IEnumerator _MoveTo(Vector2 targetPosition, float time, Mode mode)
        {
            isMoving = true;
            float timer = 0;
            float oldPosZ = (mode == Mode.World ? transform.position : transform.localPosition).z;
            Vector2 oldPosition = mode == Mode.World ? transform.position : transform.localPosition;
            // Vector2.Lerp clamps its fraction at 1, so once timer reaches time the position lands
            // on the target and this check ends the loop. With time 0.5 at 60 frames per second,
            // that takes about 31 frames. A target equal to the start skips the loop and fires
            // onMoveFinished during the MoveTo call.
            while (targetPosition != (Vector2)(mode == Mode.World ? transform.position : transform.localPosition))
            {
                Vector3 newPosition = Vector2.Lerp(oldPosition, targetPosition, timer / time);
                newPosition.z = oldPosZ;
                if (mode == Mode.World) transform.position = newPosition; else transform.localPosition = newPosition;
                timer += Time.deltaTime;
                yield return null;
            }
            isMoving = false;
            onMoveFinished.Invoke();
        }

        private void Start()
        {
            if (playOnStart)
            {
                MoveTo(targetPosition, time, mode);
            }
        }

        public enum Mode
        {
            World,
            Local
        }
    }
}
