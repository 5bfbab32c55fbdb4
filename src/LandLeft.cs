using System.Collections;
using UnityEngine;

namespace privetia
{
	/// <summary>
	/// The left land: the hoe hoes its slots, and once watered the cabbages and pumpkins in them
	/// break out.
	/// </summary>
	public class LandLeft : Land
	{
		public bool IsFullHoed { get { return IsAllSlotsWorked; } }

		public void BeHoed(Vector3 position)
		{
			WorkSlot(position);
		}

		/// <summary>
		/// Plants the vegetable of every slot, one after another; the sprayer waters until it ends.
		/// </summary>
		public IEnumerator _VegetablesBreakOut()
		{
			yield return _PlantAllSlots();
		}
	}
}
