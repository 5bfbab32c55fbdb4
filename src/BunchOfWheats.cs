using UnityEngine;

namespace privetia
{
	/// <summary>
	/// The bunch of wheat seedlings beside the right land: a drag takes one of the shown seedlings
	/// and a drop that plants nothing gives it back. An empty bunch gives nothing, and so gets
	/// nothing back.
	/// </summary>
	public class BunchOfWheats : MonoBehaviour
	{
		public GameObject[] wheats;

		private GameObject takenWheat;

		public void PlantedWheat()
		{
			takenWheat = null;
			for (int i = wheats.Length - 1; i >= 0 && takenWheat == null; i--)
			{
				if (wheats[i].activeSelf)
				{
					takenWheat = wheats[i];
				}
			}
			if (takenWheat != null)
			{
				takenWheat.SetActive(false);
			}
		}

		public void DisPlantedWheat()
		{
			if (takenWheat != null)
			{
				takenWheat.SetActive(true);
				takenWheat = null;
			}
		}
	}
}
