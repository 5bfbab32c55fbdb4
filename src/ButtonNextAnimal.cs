/*
 * Each frame, shows the next-animal button only while the current animal's wash is complete and
 * some animal is still unwashed. Pressing the button switches the selector to a non-washed animal,
 * if it finds one.
 */
using UnityEngine;

namespace privetia
{
    public class ButtonNextAnimal : MonoBehaviour
    {
        public AnimalSelect selector;
        public GameObject btnNextAnimal;

        public void SetButtonActive(bool value)
        {
            // Calls SetActive only when the state actually changes, since Update calls this method
            // every frame.
            if (btnNextAnimal.activeSelf != value)
            {
                btnNextAnimal.SetActive(value);
            }
        }

        public void OnButtonNextDown()
        {
            AnimalInBath animal = selector.FindANonWashedAnimal();
            if (animal != null)
                selector.SwitchToAnimal(animal);
        }

        private void Update()
        {
            if (selector.CurrentShowerAnimal == null)
            {
                SetButtonActive(false);
            }
            else
            {
                if (selector.CurrentShowerAnimal.IsWashOk && !selector.IsAllWashed())
                {
                    SetButtonActive(true);
                }
                else
                {
                    SetButtonActive(false);
                }
            }
        }
    }
}
