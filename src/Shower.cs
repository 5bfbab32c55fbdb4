/*
 * Toggles a shower on click. While it runs over a ready animal, it washes that animal every frame:
 * water rises while foam and liquid fall. Closing stops the effect and sound and takes an
 * in-position animal off the shower.
 */
using UnityEngine;

namespace privetia
{
    public class Shower : MonoBehaviour
    {
        public AnimalSelect animalSelect;
        public ParticleSystem effectShower;
        public AudioClip audioShower;
        public float foamDecreaseRate;
        public float liquidDecreaseRate;
        public float waterIncreaseRate;
        
        private bool isOpened;
        private bool isTriggered;
        private bool isTiping;

        private void OnMouseDown()
        {
            // The toggle reads the particle state, not isOpened.
            if (effectShower.isEmitting)
                Close();
            else
                Open();
        }

        private void Open()
        {
            if (isTiping)
            {
                TipHand.GetInstance().Stop();
                isTiping = false;
            }
            effectShower.Play();
            AudioPlayer.GetInstance().PlayAudio(this, audioShower, 10000, 0f, 0.2f);
            isOpened = true;
        }

        private void Close()
        {
            effectShower.Stop();
            AudioPlayer.GetInstance().StopAudio(this);
            isOpened = false;
            if (animalSelect.CurrentShowerAnimal != null && animalSelect.CurrentShowerAnimal.IsInPosition)
                animalSelect.CurrentShowerAnimal.OffShower();
        }

        public void Tip()
        {
            isTiping = true;
            TipHand.GetInstance().TipClick(transform.position, 8f, -1, 0f, 0f);
        }

        private void Update()
        {
            if (animalSelect.IsAnimalReady() && isOpened)
            {
                // isTriggered calls Shower once per stretch of running over a ready animal. Any
                // frame missing either condition re-arms it.
                if (!isTriggered)
                {
                    animalSelect.CurrentShowerAnimal.Shower();
                    isTriggered = true;
                }
                animalSelect.CurrentShowerAnimal.Showered = true;
                // Rates are per second. For example, waterIncreaseRate 0.5 at 50 fps adds 0.01
                // each frame.
                animalSelect.CurrentShowerAnimal.IncreaseWater(waterIncreaseRate * Time.deltaTime);
                animalSelect.CurrentShowerAnimal.DecreaseFoams(foamDecreaseRate * Time.deltaTime);
                animalSelect.CurrentShowerAnimal.DecreaseLiquid(liquidDecreaseRate * Time.deltaTime);
            }
            else
                isTriggered = false;
        }
    }
}
