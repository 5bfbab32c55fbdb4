using System.Collections;
using UnityEngine;

namespace privetia
{
	/// <summary>
	/// The main camera of the planting scene; it moves over to the right land for the reaper and
	/// back to the center, keeping its depth.
	/// </summary>
	public class MyCamera : MonoBehaviour
	{
		public IMoveTo moveTo;
		public Vector2 right;
		public Vector2 center;
		public float moveTime = 1;

		/// <summary>
		/// Ends when the camera is at position.
		/// </summary>
		public IEnumerator _MoveTo(Vector2 position)
		{
			moveTo.MoveTo(position, moveTime);
			while (moveTo.IsMoving)
			{
				yield return null;
			}
		}
	}
}
