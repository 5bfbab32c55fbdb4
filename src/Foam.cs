/*
 * Each time something enters the trigger while the rag is being dragged, this foam patch's
 * particle count drops and the throttled rag sound plays.
 */
using UnityEngine;

namespace privetia
{
    public class Foam : MonoBehaviour
    {
        public AnimalInBath animalTarget;
        public Rag rag;
        public ParticleCountCtrl particleCountCtrl;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (rag.IsDraging)
            {
                particleCountCtrl.Decrease(rag.foamsDecreaseNumberPerTime);
                rag.PlayAudioEffectRag();
            }
        }
    }
}
