/*
 * When any collider enters this trigger while the rag is being dragged, the water particles drop
 * by the rag's per-hit amount, the animal is marked Raged, and the rag sound plays.
 */
using UnityEngine;

namespace privetia
{
    public class Water : MonoBehaviour
    {
        public AnimalInBath animalTarget;
        public Rag rag;
        public ParticleCountCtrl particleCountCtrl;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (rag.IsDraging)
            {
                particleCountCtrl.Decrease(rag.waterDecreaseNumberPerTime);
                animalTarget.Raged = true;
                rag.PlayAudioEffectRag();
            }
        }
    }
}
