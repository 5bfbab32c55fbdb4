using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
	/// <summary>
	/// A light thrown by the sun: it arcs to its target, makes its plant group grow and then grow
	/// up, reports OnActionFinish once and is gone.
	/// </summary>
	public class Lighter : MonoBehaviour
	{
		public IParabolicTo parabolicTo;
		public float growTime = 1;

		public UnityEvent OnActionFinish = new UnityEvent();

		private Vector2 targetPosition;
		private Plant[] plants;

		public void Initiate(Vector2 targetPosition, Plant[] plants)
		{
			this.targetPosition = targetPosition;
			this.plants = plants;
		}

		/// <summary>
		/// The lighter is switched on here, so an inactive template still gives working copies.
		/// </summary>
		public void Emit()
		{
			gameObject.SetActive(true);
			StartCoroutine(_FlyAndGrow());
		}

		private IEnumerator _FlyAndGrow()
		{
			parabolicTo.ParabolicTo(targetPosition, parabolicTo.time, parabolicTo.gravity);
			while (parabolicTo.IsMoving)
			{
				yield return null;
			}
			for (int i = 0; i < plants.Length; i++)
			{
				plants[i].Growing();
			}
			yield return new WaitForSeconds(growTime);
			for (int i = 0; i < plants.Length; i++)
			{
				plants[i].GrowedUp();
			}
			OnActionFinish.Invoke();
			Destroy(gameObject);
		}
	}
}
