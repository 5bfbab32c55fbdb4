/*
 * Turns its transform's z rotation from its current angle to an absolute target angle over a set
 * time, then fires onRotateFinished. A new call replaces a rotation in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class IRotateTo : MonoBehaviour
    {
        public float rotationAngle = 360;
        public float time = 0.5f;
        public bool playOnStart;

        private bool isRotating;
        public bool IsRotating => isRotating;

        public UnityEvent onRotateFinished = new UnityEvent();

        private IEnumerator currentRotateCoroutine;

        public void RotateTo(float rotationAngle, float time)
        {
            if (isRotating)
            {
                StopCoroutine(currentRotateCoroutine);
            }
            currentRotateCoroutine = _RotateTo(rotationAngle, time);
            StartCoroutine(currentRotateCoroutine);
        }

        private IEnumerator _RotateTo(float rotationAngle, float time)
        {
            isRotating = true;
            float timer = 0;
            float oldEulerAngleZ = transform.eulerAngles.z;
            Vector3 newEulerAngle = transform.eulerAngles;
            // This loop ends on time, not on position. timer is advanced before the lerp, so the
            // last frame uses a fraction of at least 1 and sets exactly rotationAngle. From z 0
            // with the default 360, the object makes one full turn. A time of 0 or less skips the
            // loop and only fires the event.
            while (timer < time)
            {
                timer += Time.deltaTime;
                newEulerAngle.z = Mathf.Lerp(oldEulerAngleZ, rotationAngle, timer / time);
                transform.eulerAngles = newEulerAngle;
                yield return null;
            }
            isRotating = false;
            onRotateFinished.Invoke();
        }

        private void Start()
        {
            if (playOnStart)
            {
                RotateTo(rotationAngle, time);
            }
        }
    }
}
