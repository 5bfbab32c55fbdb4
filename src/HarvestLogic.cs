/*
 * Runs the harvest scene as one coroutine. The dog asks for the plants, then the coroutine polls
 * every frame until each GettedPlants is set. The dog then praises the harvest, and one second
 * later nextSceneName loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
	public class HarvestLogic : MonoBehaviour
	{
		public DogBeforePlants dog;
		public GettedPlants[] plants;
		public string nextSceneName;

		private IEnumerator Start()
		{
			yield return dog._Talk(dog.audioPutPlantsInBowl);
			yield return _WaitForPlantsSeted();
			yield return dog._Talk(dog.audioGoodHarvest);
			yield return new WaitForSeconds(1);
			SceneManager.LoadScene(nextSceneName);
		}

		private IEnumerator _WaitForPlantsSeted()
		{
			while (!IsAllPlantsSeted()) 
			{
				yield return null;	
			}
		}

		private bool IsAllPlantsSeted()
		{
			// An empty plants array counts as all set, so the wait ends at once.
			for (int i = 0; i < plants.Length; i++)
			{
				if (!plants[i].IsSeted)
				{
					return false;
				}
			}
			return true;
		}
	}

}
