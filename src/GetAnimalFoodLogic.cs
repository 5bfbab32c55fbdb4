/*
 * Runs the food preparation scene as one sequence. The dog says its intro line. Then, for grass,
 * bamboo, leaf, meat and carrot in turn, the word card shows and that food flies into the cart.
 * Finally the zoo door opens, the dog says its hungry-animals line, and nextSceneName loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace privetia
{
	public class GetAnimalFoodLogic : MonoBehaviour
	{
		public DogPrepareFood dog;
		public WordPanel wordPanel;

		public FoodForAnimals grass;
		public FoodForAnimals bamboo;
		public FoodForAnimals leaf;
		public FoodForAnimals meat;
		public FoodForAnimals carrot;

		public ZooDoor zooDoor;

		public AudioClip audioPrepareFood;
		public AudioClip audioAnimalHungry;

        public string nextSceneName;

        public void Start()
        {
            StartCoroutine(_Play());
        }

        IEnumerator _Play()
		{
			// Each step is yielded, so the next one begins only when the previous one finishes.
			yield return dog._Talk(audioPrepareFood);
			yield return wordPanel._Show(grass.wordsFood);
			yield return grass._GetInTheCart();
			yield return wordPanel._Show(bamboo.wordsFood);
			yield return bamboo._GetInTheCart(); 
			yield return wordPanel._Show(leaf.wordsFood);
			yield return leaf._GetInTheCart();
			yield return wordPanel._Show(meat.wordsFood);
			yield return meat._GetInTheCart();
			yield return wordPanel._Show(carrot.wordsFood);
			yield return carrot._GetInTheCart();
			yield return zooDoor._Open();
			yield return dog._Talk(audioAnimalHungry);
			SceneManager.LoadScene(nextSceneName);
		}
	}
}
