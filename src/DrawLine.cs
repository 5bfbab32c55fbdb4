/*
 * Builds Line instances under linsParent. They are drawn stroke by stroke through DrawStart,
 * DrawUpdate and DrawEnd, or made in one call with CreateLine. Only one stroke is open at a time;
 * DrawUpdate and DrawEnd do nothing until DrawStart has created it.
 */
using UnityEngine;

namespace privetia
{
    public class DrawLine : MonoBehaviour
    {
        public Line linePrefab;
        public Transform linsParent;

        public float minPositionDistance;

        private Line line;
        private Vector2 lastPosition;

        public void DrawStart(Vector3 startPosition)
        {
            line = Instantiate(linePrefab, Vector3.zero, Quaternion.identity, linsParent);

            line.SetNewPosition(startPosition);

            lastPosition = startPosition;
        }

        public Line DrawEnd(Vector3 stopPosition)
        {
            // Returns null when no stroke is open, for example when DrawEnd is called twice in a
            // row.
            if (line == null)
                return null;

            Line l = line;
            line.SetNewPosition(stopPosition);
            line = null;

            return l;
        }

        public void DrawUpdate(Vector3 position)
        {
            if (line == null)
                return;

            // Skips points closer than minPositionDistance to the last kept point; the Vector2
            // conversion ignores z.
            if (Vector2.Distance(position, lastPosition) > minPositionDistance)
            {
                line.SetNewPosition(position);

                lastPosition = position;
            }
        }

        public Line CreateLine(Vector3 startPosition, Vector3 stopPosition, Color color)
        {
            Line line = Instantiate(linePrefab, Vector3.zero, Quaternion.identity, linsParent);
            line.SetNewPosition(startPosition);
            line.SetNewPosition(stopPosition);
            line.SetColor(color);
            return line;
        }
    }
}
