/*
 * Drives the animal chooser of the washing scene. Next and Previous page through selector images,
 * with an OK mark shown for washed animals, and a selection sends the old animal out and the new
 * one in. The selector images and the animals array are read with the same index, so their orders
 * must line up.
 */
using UnityEngine;

namespace privetia {
	public class AnimalSelect : MonoBehaviour {
		public AnimalShowerUI animalShowerUI;
		public GameObject[] animalsInSelector;
		public AnimalInBath[] animals;
		public GameObject buttonNext;
		public GameObject buttonPrevious;
		public GameObject imageOK;
		private int currentIndex;

		private AnimalInBath currentShowerAnimal;
		public AnimalInBath CurrentShowerAnimal {
			get {
				return currentShowerAnimal;
			}
		}

		void Start() {
			ShowAnimal(currentIndex);
		}

		private void OnEnable() {
			imageOK.SetActive(animals[currentIndex].IsWashed);
		}

		public void ShowAnimal(int index) {
			for(int i = 0; i < animalsInSelector.Length; ++i) {
				animalsInSelector[i].SetActive(false);
			}
			animalsInSelector[index].SetActive(true);
			imageOK.SetActive(animals[index].IsWashed);
		}

		public void Next() {
			++currentIndex;
			ShowAnimal(currentIndex);
			ShowButtonPrevious(true);
			// Next is hidden once the last index is shown; with three entries, reaching index 2
			// gives 2 + 1 >= 3.
			if(currentIndex  + 1>= animalsInSelector.Length) {
				ShowButtonNext(false);
			}
		}

		public void Previous() {
			--currentIndex;
			ShowAnimal(currentIndex);
			ShowButtonNext(true);
			if(currentIndex <= 0) {
				ShowButtonPrevious(false);
			}
		}

		private void ShowButtonNext(bool value) {
			if (buttonNext.activeSelf != value) {
				buttonNext.SetActive(value);
			}
		}

		private void ShowButtonPrevious(bool value) {
			if(buttonPrevious.activeSelf != value) {
				buttonPrevious.SetActive(value);
			}
		}

		public void OnAnimalSelect(int index) {
			// Selections are ignored unless the UI panel is popped, and choosing the animal
			// already in the bath only toggles the panel.
			if(!animalShowerUI.IsPoped) {
				return;
			}
			if(currentShowerAnimal != null && currentShowerAnimal != animals[index]) {
				currentShowerAnimal.WalkOut();
			} else if(currentShowerAnimal == animals[index]) {
				animalShowerUI.Switch();
				return;
			}
			animals[index].WalkIn();
			currentShowerAnimal = animals[index];
			animalShowerUI.Switch();
		}

		/// <summary>
		/// Unlike OnAnimalSelect, this ignores the panel state and never toggles it, and a null or
		/// already current animal does nothing.
		/// </summary>
		public void SwitchToAnimal(AnimalInBath animal) {
			if(animal == null || animal == currentShowerAnimal) {
				return;
			}
			if(currentShowerAnimal != null) {
				currentShowerAnimal.WalkOut();
			}
			animal.WalkIn();
			currentShowerAnimal = animal;
		}

		public AnimalInBath FindANonWashedAnimal() {
			for(int i = 0; i < animals.Length; ++i) {
				if(!animals[i].IsWashed) {
					return animals[i];
				}
			}
			return null;
		}

		public bool IsAllWashed() {
			for(int i = 0; i < animals.Length; ++i) {
				if(!animals[i].IsWashed) {
					return false;
				}
			}
			return true;
		}

		public bool IsAnimalReady() {
			return currentShowerAnimal != null && currentShowerAnimal.IsInPosition;
		}

	}
}
