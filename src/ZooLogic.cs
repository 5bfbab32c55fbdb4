/*
 * Runs the zoo scene as one coroutine that visits each animal house in array order. For each
 * house, the cart drives to it, the dog introduces it, the player clicks the sign or the 20 s
 * timeout passes, the name word shows, and the animal comes out and is fed. After the last house a
 * closing clip plays and the next scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
namespace privetia {

	public class ZooLogic : MonoBehaviour {
		private const float CLICK_TIMEOUT = 20.0f;
		public WordPanel wordPanel;
		public AnimalHouse[] animalHouses;
		public DogCart dogCart;

		public float houseDistance;
		public float offsetCartToHouse;

		public AudioClip audioCallOut;
		public AudioClip[] audioFeedOKs;
		public AudioClip audioFeedAll;

		public string nextSceneName;

		private AnimalHouse currentAnimalHouse;

		// Use this for initialization
		void Start () {
			StartCoroutine(_Play());
		}

		private IEnumerator _Play() {
			for(int i = 0; i < animalHouses.Length; ++i) {
				SetHouse(animalHouses[i]);
				yield return dogCart._MoveTo(animalHouses[i].transform.position.x + offsetCartToHouse);
				yield return dogCart.dog._TalkSide(animalHouses[i].audioIntro);
				yield return dogCart.dog._TalkSide(audioCallOut);
				yield return animalHouses[i].animalBrand._WaitForClickOrTimeOut(CLICK_TIMEOUT);
				yield return wordPanel._Show(animalHouses[i].animalBrand.animalName);
				yield return animalHouses[i].animalInHouse._MoveOut();
				yield return dogCart.dog._TalkSide(animalHouses[i].audioFood);
				yield return dogCart._Feed(animalHouses[i].animalInHouse);
				yield return dogCart.dog._TalkSide(audioFeedOKs[Random.Range(0, audioFeedOKs.Length)]);
			}
			yield return dogCart.dog._TalkHalfSide(audioFeedAll);
			SceneManager.LoadScene(nextSceneName);
		}

		private void SetHouse(AnimalHouse animalHouse) {
			// Houses are laid out as they are reached: the first at the origin and each later one
			// houseDistance to the right, so with a houseDistance of 15 they sit at 0, 15 and 30.
			if(currentAnimalHouse == null) {
				animalHouse.transform.position = Vector3.zero;
			} else {
				animalHouse.transform.position = new Vector3(currentAnimalHouse.transform.position.x + houseDistance, 0, 0);
			}
			currentAnimalHouse = animalHouse;
		}
	}
}
