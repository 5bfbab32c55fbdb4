/*
 * A meter filled toward maxValue and shown as an image fill. Add raises the value, refreshes the
 * image, plays an effect and a sound, and asks the shaver for its hint once the value reaches the
 * maximum. Other scripts read IsMax to decide on rain and shaving.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace privetia
{
    public class Heart : MonoBehaviour
    {
        public Shaving shaving;
        public Image imageHeart;
        public int maxValue;
        public ParticleSystem effectAdd;
        public AudioClip audioAdd;

        int currentValue;

        public bool IsMax { get { return currentValue >= maxValue; } }


        private void Start()
        {
            FreshImageHeart();
        }

        public void Add(int count)
        {
            // Not clamped, so the value can pass maxValue; with maxValue 50 and adds of 10, the
            // fifth add reaches 50.
            currentValue += count;
            FreshImageHeart();
            PlayEffectAdd();
            PlayAudioAdd();

            //如果满值，则提示去剃毛
            if(currentValue >= maxValue)
            {
                // Called on every add at or past the maximum; TipShave's own flag limits the hint
                // to once.
                shaving.TipShave();
            }
        }

        //播放爱心，增加的时候
        public void PlayEffectAdd()
        {
            effectAdd.Play();
        }

        private void PlayAudioAdd()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAdd);
        }

        private void FreshImageHeart()
        {
            // Multiplying by 1.0f avoids integer division: 30 of 50 gives 0.6 rather than 0.
            imageHeart.fillAmount = currentValue * 1.0f / maxValue;
        }

    }
}
