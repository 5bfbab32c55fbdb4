using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia
{
	/// <summary>
	/// Drives the planting scene: hoe the left land, sprinkle the seeds, water them, rake the right
	/// land, plant the wheat seedlings, call the sun to grow every crop, then let the crops be
	/// harvested; the next scene loads once every plant is harvested.
	/// </summary>
	public class Plants : MonoBehaviour
	{
		public WordPanel wordPanel;
		public WordPanel.Words wordsBaiCai;
		public WordPanel.Words wordsNanGua;
		public WordPanel.Words wordsGuZi;
		public ToolHoe toolHoe;
		public SeedsHolder seedsHolder;
		public SourceOfWater sourceOfWater;
		public Sprayer sprayer;
		public ToolRake toolRake;
		public LandRight landRight;
		public Sky sky;
		public Sun sun;
		public Plant[] plants;
		/// <summary>
		/// Seconds each step waits for the child before it goes on by itself.
		/// </summary>
		public float timeOut = 30;
		public float sprayTime = 3;
		public string nextSceneName;

		private IEnumerator Start()
		{
			yield return toolHoe._WorkOrTimeOut(timeOut);
			yield return seedsHolder._SprikleSeedsOrTimeOut(timeOut);
			yield return sourceOfWater._WaitForClickOrTimeOut(timeOut);
			yield return sprayer._SprayForSecondAndPlantBreakOut(sprayTime);
			yield return toolRake._WorkOrTimeOut(timeOut);
			yield return landRight._WaitForPlantedOrTimeOut(timeOut);
			yield return sky._WaitForClickOrTimeOut(timeOut);
			yield return sun._Appear();
			yield return sun._SunShineAndEmitLighter();
			yield return sun._Disappear();
			SetPlantsInteractable();
			yield return _WaitForPlantsHarvested();
			// Time for the last harvest and the camera's way back before the scene changes.
			yield return new WaitForSeconds(2);
			SceneManager.LoadScene(nextSceneName);
		}

		/// <summary>
		/// Shows the word card and ends when it is closed.
		/// </summary>
		public IEnumerator _ShowWords(WordPanel.Words words)
		{
			yield return wordPanel._Show(words);
		}

		private void SetPlantsInteractable()
		{
			for (int i = 0; i < plants.Length; i++)
			{
				plants[i].Interactable = true;
			}
		}

		private IEnumerator _WaitForPlantsHarvested()
		{
			for (int i = 0; i < plants.Length; i++)
			{
				while (!plants[i].IsHarvested)
				{
					yield return null;
				}
			}
		}
	}
}
