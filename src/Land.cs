using System.Collections;
using UnityEngine;

namespace privetia
{
	/// <summary>
	/// A row of slots that a tool works one by one; each slot shows its worked state and holds the
	/// plant that grows there. A hit works the nearest slot within slotRange, and only once.
	/// </summary>
	public abstract class Land : MonoBehaviour
	{
		[System.Serializable]
		public class Slot
		{
			public GameObject workedStateGo;
			public Plant plant;
		}

		public Slot[] slots;
		public float slotRange = 1;
		/// <summary>
		/// Pause between two slots when the land sets or plants all of them itself.
		/// </summary>
		public float slotDelay = 0.2f;

		protected bool IsAllSlotsWorked
		{
			get
			{
				for (int i = 0; i < slots.Length; i++)
				{
					if (!slots[i].workedStateGo.activeSelf) return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Nearest slot within slotRange of position, in 2D; null when none is that near.
		/// </summary>
		protected Slot SlotAt(Vector3 position)
		{
			Slot nearest = null;
			float nearestDistance = slotRange;
			for (int i = 0; i < slots.Length; i++)
			{
				float distance = Vector2.Distance(slots[i].workedStateGo.transform.position, position);
				if (distance < nearestDistance)
				{
					nearest = slots[i];
					nearestDistance = distance;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Works only the slot under position; a slot already worked stays as it is, so hitting
		/// it again does nothing.
		/// </summary>
		protected void WorkSlot(Vector3 position)
		{
			Slot slot = SlotAt(position);
			if (slot != null)
			{
				slot.workedStateGo.SetActive(true);
			}
		}

		/// <summary>
		/// Works every slot still unworked, one after another.
		/// </summary>
		public IEnumerator _SetAllSlotsActive()
		{
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i].workedStateGo.activeSelf) continue;
				slots[i].workedStateGo.SetActive(true);
				yield return new WaitForSeconds(slotDelay);
			}
		}

		/// <summary>
		/// Plants every slot's plant not yet planted, one after another.
		/// </summary>
		protected IEnumerator _PlantAllSlots()
		{
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i].plant.State != Plant.PlantState.None) continue;
				slots[i].plant.BePlant();
				yield return new WaitForSeconds(slotDelay);
			}
		}
	}
}
