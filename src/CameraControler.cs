using System.Collections;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// Shakes the camera about the place it started from, for shakeTime seconds up to shakeRange
    /// units away. A new shake starts the time again.
    /// </summary>
    public class CameraControler : MonoBehaviour
    {
        public float shakeTime = 0.3f;
        public float shakeRange = 0.2f;

        private Vector3 orgPosition;
        private IEnumerator currentShakeCoroutine;

        private void Awake()
        {
            orgPosition = transform.position;
        }

        public void PlayShake()
        {
            if (currentShakeCoroutine != null)
            {
                StopCoroutine(currentShakeCoroutine);
            }
            currentShakeCoroutine = _Shake();
            StartCoroutine(currentShakeCoroutine);
        }

        private IEnumerator _Shake()
        {
            for (float timer = 0f; timer < shakeTime; timer += Time.deltaTime)
            {
                transform.position = orgPosition + (Vector3)(Random.insideUnitCircle * shakeRange);
                yield return null;
            }
            transform.position = orgPosition;
        }
    }
}
