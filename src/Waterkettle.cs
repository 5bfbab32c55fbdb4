/*
 * Lets the player drag the kettle to fill the bowl. Pressing hides its shadow. Dragging follows
 * the pointer and, once the kettle is within range of a bowl that is not full, starts _AddWater.
 * _AddWater snaps the kettle to the bowl, fills it, waits addAnimationTime and arcs back to
 * orgPosition. Releasing also arcs it back, and the shadow reappears when any arc finishes.
 */
namespace privetia
{
    using System.Collections;
    using UnityEngine;

    public class Waterkettle : MonoBehaviour
    {
        public Animator animator;
        public IParabolicTo parabolicTo;
        public GameObject shadow;
        public ParticleSystem effectWater;
        public WaterBowl waterBowl;
        public float range;
        public float addAnimationTime;

        public AudioClip audioPopBack;
        public AudioClip audioAddWater;

        private Vector2 orgPosition;
        private int triggerHash = Animator.StringToHash("Add");
        /// <summary>
        /// Cleared during _AddWater, so press, drag and release are ignored while pouring and no
        /// second pour can start.
        /// </summary>
        private bool interactable = true;

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(waterBowl.transform.position, range);
        }

        // Start is called before the first frame update
        private void Start()
        {
            // Home position recorded once at start; every return arc goes here.
            orgPosition = transform.position;

            parabolicTo.onMoveFinished.AddListener(ShowShadow);
        }

        private void OnMouseDown()
        {
            if (interactable)
            {
                HideShadow();
            }
        }

        private void ShowShadow()
        {
            shadow.SetActive(true);
        }

        private void HideShadow()
        {
            shadow.SetActive(false);
        }

        private void OnMouseUp()
        {
            if (interactable)
            {
                PlayAudioPopBack();
                parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            }
        }

        private void OnMouseDrag()
        {
            if (interactable)
            {
                float orgZ = transform.position.z;
                Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                position.z = orgZ;
                transform.position = position;

                // Example: with range 1.5, a kettle 1.2 units from the bowl starts a pour; at 1.5
                // or more it does not.
                if (waterBowl.WaterLevel != WaterBowl.State.Full && Vector2.Distance(waterBowl.transform.position, transform.position) < range)
                {
                    StartCoroutine(_AddWater());
                }
            }
        }


        private IEnumerator _AddWater()
        {
            interactable = false;
            // Snaps onto the bowl before the pour animation, wherever the drag stopped.
            transform.position = waterBowl.transform.position;
            animator.SetTrigger(triggerHash);
            waterBowl.AddWater();
            PlayAudioWater();
            yield return new WaitForSeconds(addAnimationTime);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            PlayAudioPopBack();
            interactable = true;
        }

        private void PlayAudioWater()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioAddWater, 2.8f);
        }

        private void PlayEffectWater()
        {
            effectWater.Play();
        }

        private void StopEffectWater()
        {
            effectWater.Stop();
        }

        private void PlayAudioPopBack()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
        }

    }
}
