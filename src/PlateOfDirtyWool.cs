/*
 * Sends the plate to endPosition in world space, using the move component's own time.
 */
using UnityEngine;

namespace privetia
{
    public class PlateOfDirtyWool : MonoBehaviour
    {
        public IMoveTo moveTo;
        public Vector2 endPosition;

        public void Disappear()
        {
            moveTo.MoveTo(endPosition, moveTo.time, IMoveTo.Mode.World);
        }
    }

}
