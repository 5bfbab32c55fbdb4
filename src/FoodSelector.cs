/*
 * Food choice panel shown while the cart feeds an animal. ConfigureSelects gives each button a
 * different random food and makes sure the animal's preferred food is among them. Each button is
 * bound so a click hides the other foods, brings the chosen one out of the cart and plays its
 * spoken word. Show and Hide animate the panel through the Show bool and switch every button's
 * interactability along with it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace privetia
{
    public class FoodSelector : MonoBehaviour
    {
        public Animator animator;
        public Sprite btnSpriteGrass;
        public Sprite btnSpriteLeaf;
        public Sprite btnSpriteBamboo;
        public Sprite btnSpriteMeat;
        public Sprite btnSpriteCarrot;

        public Button[] btnSelects;

        public FoodToFeed foodGrass;
        public FoodToFeed foodLeaf;
        public FoodToFeed foodBamboo;
        public FoodToFeed foodMeat;
        public FoodToFeed foodCarrot;

        public AudioClip audioCao;
        public AudioClip audioYe;
        public AudioClip audioRou;
        public AudioClip audioZhu;
        public AudioClip audioLuoBo;

        private int showBoolHash = Animator.StringToHash("Show");

        public void Show()
        {
            SetButtonsInteractable(true);
            animator.SetBool(showBoolHash, true);
        }

        public void Hide()
        {
            SetButtonsInteractable(false);
            animator.SetBool(showBoolHash, false);
        }

        void SetButtonsInteractable(bool value)
        {
            for (int i = 0; i < btnSelects.Length; i++)
            {
                btnSelects[i].interactable = value;
            }
        }

        /// <summary>
        /// Example: with target Grass and three buttons, the pool is grass, bamboo, meat and
        /// carrot. Each button takes a random entry and removes it, so no food repeats. If grass
        /// was not drawn (say the draws were bamboo, meat, carrot), one random button is rebuilt as
        /// grass.
        /// </summary>
        public void ConfigureSelects(FoodType targetFoodType)
        {
            bool containTargetType = false;
            int index = 0;

            List<FoodToFeed> foodsToChoose;
            // When either grass or leaf is the target, the other is left out of the choices. Any
            // other target draws from all five foods.
            if (targetFoodType == FoodType.Grass) foodsToChoose = new List<FoodToFeed>() { foodGrass, foodBamboo, foodMeat, foodCarrot };
            else if (targetFoodType == FoodType.Leaf) foodsToChoose = new List<FoodToFeed>() { foodLeaf, foodBamboo, foodMeat, foodCarrot };
            else foodsToChoose = new List<FoodToFeed>() { foodGrass, foodLeaf, foodBamboo, foodMeat, foodCarrot };

            for (int i = 0; i < btnSelects.Length; i++)
            {
                index = Random.Range(0, foodsToChoose.Count);
                ConfigureBtn(btnSelects[i], foodsToChoose[index].foodType);
                if (!containTargetType)
                {
                    // Latches to true once the target is drawn; later draws cannot clear it.
                    containTargetType = foodsToChoose[index].foodType == targetFoodType;
                }
                foodsToChoose.RemoveAt(index);
            }

            if (!containTargetType)
            {
                // ConfigureBtn clears the replaced button's old bindings first, so that button now
                // offers only the target food.
                ConfigureBtn(btnSelects[Random.Range(0, btnSelects.Length)], targetFoodType);
            }
        }

        void ConfigureBtn(Button btn, FoodType foodType)
        {
            // Every button starts by hiding all five foods. The chosen food's Disappear is then
            // removed and its Appear added after the others, so a click hides the other foods
            // before the chosen one comes out.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(foodBamboo.Disappear);
            btn.onClick.AddListener(foodCarrot.Disappear);
            btn.onClick.AddListener(foodGrass.Disappear);
            btn.onClick.AddListener(foodLeaf.Disappear);
            btn.onClick.AddListener(foodMeat.Disappear);
            switch (foodType)
            {
                case FoodType.Bamboo:
                    btn.image.sprite = btnSpriteBamboo;
                    btn.onClick.AddListener(foodBamboo.Appear);
                    btn.onClick.AddListener(() => { PlayAudioWord(audioZhu); });
                    // Without this removal, a click on an already shown food would first hide it
                    // and snap it back into the cart.
                    btn.onClick.RemoveListener(foodBamboo.Disappear);
                    break;
                case FoodType.Carrot:
                    btn.image.sprite = btnSpriteCarrot;
                    btn.onClick.AddListener(foodCarrot.Appear);
                    btn.onClick.AddListener(() => { PlayAudioWord(audioLuoBo); });
                    btn.onClick.RemoveListener(foodCarrot.Disappear);
                    break;
                case FoodType.Grass:
                    btn.image.sprite = btnSpriteGrass;
                    btn.onClick.AddListener(foodGrass.Appear);
                    btn.onClick.AddListener(() => { PlayAudioWord(audioCao); });
                    btn.onClick.RemoveListener(foodGrass.Disappear);
                    break;
                case FoodType.Leaf:
                    btn.image.sprite = btnSpriteLeaf;
                    btn.onClick.AddListener(foodLeaf.Appear);
                    btn.onClick.AddListener(() => { PlayAudioWord(audioYe); });
                    btn.onClick.RemoveListener(foodLeaf.Disappear);
                    break;
                case FoodType.Meat:
                    btn.image.sprite = btnSpriteMeat;
                    btn.onClick.AddListener(foodMeat.Appear);
                    btn.onClick.AddListener(() => { PlayAudioWord(audioRou); });
                    btn.onClick.RemoveListener(foodMeat.Disappear);
                    break;
            }
        }

        void PlayAudioWord(AudioClip audioWord)
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioWord);
        }
    }
}
