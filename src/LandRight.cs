using System.Collections;
using UnityEngine;

namespace privetia
{
	/// <summary>
	/// The right land: the rake rakes its slots, and wheat seedlings dragged from the bunch are
	/// planted in raked slots.
	/// </summary>
	public class LandRight : Land
	{
		public bool IsFullRaked { get { return IsAllSlotsWorked; } }

		public void BeRaked(Vector3 position)
		{
			WorkSlot(position);
		}

		/// <summary>
		/// Plants the wheat of the raked slot near position; false when that slot is not raked or
		/// is planted already, or when no slot is near.
		/// </summary>
		public bool BePlanted(Vector3 position)
		{
			Slot slot = SlotAt(position);
			if (slot == null || !slot.workedStateGo.activeSelf || slot.plant.State != Plant.PlantState.None)
			{
				return false;
			}
			slot.plant.BePlant();
			return true;
		}

		/// <summary>
		/// Ends once every slot is planted or after time seconds; on timeout the slots still empty
		/// are planted so the scene can go on.
		/// </summary>
		public IEnumerator _WaitForPlantedOrTimeOut(float time)
		{
			float timer = 0;
			while (!IsAllSlotsPlanted() && timer < time)
			{
				timer += Time.deltaTime;
				yield return null;
			}
			if (timer >= time)
			{
				yield return _PlantAllSlots();
			}
		}

		private bool IsAllSlotsPlanted()
		{
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i].plant.State == Plant.PlantState.None) return false;
			}
			return true;
		}
	}
}
