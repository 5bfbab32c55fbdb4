/*
 * On each trigger entry, a dragged rag wipes away liquid and marks the animal as rag-washed.
 * Otherwise a dragged brush plays its sound and marks the animal brushed, and while liquid remains
 * it turns some of that liquid into foam on bindFoam.
 */
using UnityEngine;

namespace privetia
{
    public class Liquid : MonoBehaviour
    {
        public AnimalInBath animalTarget;
        public Rag rag;
        public Brush brush;
        public ParticleCountCtrl particleCountCtrl;
        public ParticleCountCtrl bindFoam;
        public float foamIncreaseNumberPerTime;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (rag.IsDraging)
            {
                particleCountCtrl.Decrease(rag.liquidDecreaseNumberPerTime);
                animalTarget.Raged = true;
                rag.PlayAudioEffectRag();
            }
            else if (brush.IsDraging)
            {
                brush.PlayAudioEffectBrush();

                // Brushing with no liquid left still counts as brushed but makes no foam.
                if (particleCountCtrl.CurrentParticleCount > 0)
                {
                    particleCountCtrl.Decrease(brush.liquidDecreaseNumberPerTime);
                    bindFoam.Increase(foamIncreaseNumberPerTime);
                }

                animalTarget.Brushed = true;
            }
        }
    }
}
