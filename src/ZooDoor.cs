/*
 * Zoo door that slides between an open and a closed position at moveSpeed. Opening plays a sound;
 * closing is silent.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
	public class ZooDoor : MonoBehaviour
	{
        public IMoveTo moveTo;

        public Vector2 openPosition;
        public Vector2 closePosition;

        public AudioClip audioDoorOpen;

        public float moveSpeed;

        public IEnumerator _Open()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDoorOpen);
            yield return _MoveTo(openPosition);
        }

        public IEnumerator _Close()
        {
            yield return _MoveTo(closePosition);
        }

        IEnumerator _MoveTo(Vector2 targetPosition)
        {
            // Distance ignores z. For example, 3 units at moveSpeed 1.5 gives a 2 s move, and the
            // loop waits until it ends.
            float time = Vector2.Distance(targetPosition, transform.position) / moveSpeed;
            moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);
            while(moveTo.IsMoving)
            {
                yield return null;
            }
        }

	}
}
