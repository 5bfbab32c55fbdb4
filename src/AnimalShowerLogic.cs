/*
 * Plays the whole bath scene as one coroutine. A voice prompt starts the matching game, which runs
 * until every pair is linked; then the mask is hidden, the panel is toggled, and the wash phase
 * runs until every animal counts as washed. After that the current animal walks out, the dog
 * appears, and the next scene loads one second after the completion clip ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace privetia {

	public class AnimalShowerLogic : MonoBehaviour {
		public AnimalShowerUI ui;
		public AnimalConnect animalConnect;
		public AnimalSelect selector;
		public DogInBath dog;
		public GameObject raycastMask;

		public AudioClip audioConnect;
		public AudioClip audioWash;
		public AudioClip audioComplete;

		public string nextSceneName;
		// Use this for initialization
		void Start () {
			StartCoroutine(_Play());
		}

		private IEnumerator _Play() {
			AudioPlayer.GetInstance().PlayAudio(this, audioConnect, -1, 1, 1);
			yield return animalConnect._ConnectAllItems();
			raycastMask.SetActive(false);
			ui.Switch();
			AudioPlayer.GetInstance().PlayAudio(this, audioWash, -1, 1, 1);
			yield return _WaitForAllWashed();
			selector.CurrentShowerAnimal.WalkOut();
			yield return new WaitForSeconds(2.0f);
			dog.Show();
			AudioPlayer.GetInstance().PlayAudio(this, audioComplete, -1, 0, 1);
			yield return new WaitForSeconds(audioComplete.length + 1.0f);
			SceneManager.LoadScene(nextSceneName);
		}

		private IEnumerator _WaitForAllWashed() {
			while(!selector.IsAllWashed()) {
				yield return null;
			}
		}
	}

}
