/*
 * Lerps the transform's local x and y scale from their values at the start to a target over a set
 * time, keeping the z scale, then fires onScaleFinished. Calling ScaleTo during a scale restarts
 * from the current scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class IScaleTo : MonoBehaviour
    {
        public Vector2 m_TargetScale;
        public float m_Time = 0.5f;
        public bool m_PlayOnStart;

        private bool isScaling;
        public bool IsScaling => isScaling;

        public UnityEvent onScaleFinished = new UnityEvent();
        private IEnumerator currentScaleCoroutine;

        public void ScaleTo(Vector2 targetScale, float time)
        {
            if (isScaling)
            {
                StopCoroutine(currentScaleCoroutine);
            }
            currentScaleCoroutine = _ScaleTo(targetScale, time);
            StartCoroutine(currentScaleCoroutine);
        }

        private IEnumerator _ScaleTo(Vector2 targetScale, float time)
        {
            isScaling = true;
            float timer = 0;
            float oldScaleZ = transform.localScale.z;
            Vector2 oldScale = transform.localScale;
            // The lerp fraction is clamped at 1, so after time seconds the scale equals the target
            // and the loop ends. A target equal to the start scale fires the event during the
            // ScaleTo call.
            while (targetScale != (Vector2)transform.localScale)
            {
                Vector3 newScale = Vector2.Lerp(oldScale, targetScale, timer / time);
                newScale.z = oldScaleZ;
                transform.localScale = newScale;
                timer += Time.deltaTime;
                yield return null;
            }
            isScaling = false;
            onScaleFinished.Invoke();
        }

        private void Start()
        {
            if (m_PlayOnStart)
            {
                ScaleTo(m_TargetScale, m_Time);
            }
        }
    }
}
