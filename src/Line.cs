/*
 * A polyline that grows one point at a time. SetNewPosition appends a point to the LineRenderer,
 * SetColor gives it one color from start to end, and PlayError sets the animator's Error flag.
 */
using UnityEngine;

namespace privetia
{
    public class Line : MonoBehaviour
    {
        public Animator animator;
        public LineRenderer lineRenderer;

        private int boolHash = Animator.StringToHash("Error");

        public void SetNewPosition(Vector3 position)
        {
            // Grows the count first so that the new point fills the last slot. For example, a
            // count of 2 becomes 3, and index 2 is set.
            lineRenderer.positionCount++;
            lineRenderer.SetPosition(lineRenderer.positionCount - 1, position);
        }

        public void SetColor(Color color)
        {
            lineRenderer.startColor = lineRenderer.endColor = color;
        }

        public void PlayError()
        {
            animator.SetBool(boolHash, true);
        }
    }
}
