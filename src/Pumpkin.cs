/*
 * Pumpkin plant with the same stage cycle as the other plants. BePlant, Growing and GrowedUp each
 * play the grow sound, emit 30 particles at the pumpkin and leave only the matching stage object
 * active. A tap on an interactable pumpkin that is not yet harvested harvests it. The very first
 * tap among all pumpkins in the scene first shows the word card through Plants and waits for it to
 * close.
 */
using UnityEngine;
using System.Collections;

namespace privetia
{
    public class Pumpkin : Plant {

	    public Animator animator;
        public Plants plants;
        public Collider2D collider;
        public GameObject plantedStateGo;
        public GameObject growingStateGo;
        public GameObject growedStateGo;
        public AudioClip audioGrowUp;
        public AudioClip audioHarvest;
        public ParticleSystem effectStateChange;

        private PlantState state;

        private bool interactable = false;

        private int getBoolHash = Animator.StringToHash("Get");

        /// <summary>
        /// Static, so it is shared by all pumpkins and survives scene reloads; Start sets it back
        /// to false on each load.
        /// </summary>
        private static bool isWordsShowed = false;
        
        public override PlantState State { get { return state; } }
        public override bool IsHarvested { get { return state == PlantState.Harvested; } }
        /// <summary>
        /// Setting this also toggles the collider, so a non-interactable pumpkin receives no mouse
        /// events.
        /// </summary>
        public override bool Interactable
        {
            get { return interactable; }
            set
            {
                interactable = value;
                collider.enabled = value;
            }
        }

        public override void BePlant()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGrowUp);
            // The effect is moved here before emitting, so the burst appears at this pumpkin
            // wherever the particle system sits.
            effectStateChange.transform.position = this.transform.position;
            effectStateChange.Emit(30);
            plantedStateGo.SetActive(true);
            growingStateGo.SetActive(false);
            growedStateGo.SetActive(false);
            state = PlantState.Planted;
        }

        public override void Growing()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGrowUp);
            effectStateChange.transform.position = this.transform.position;
            effectStateChange.Emit(30);
            plantedStateGo.SetActive(false);
            growingStateGo.SetActive(true);
            growedStateGo.SetActive(false);
            state = PlantState.Growing;
        }

        public override void GrowedUp()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGrowUp);
            effectStateChange.transform.position = this.transform.position;
            effectStateChange.Emit(30);
            plantedStateGo.SetActive(false);
            growingStateGo.SetActive(false);
            growedStateGo.SetActive(true);
            state = PlantState.Growed;
        }

        public override void Harvest()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioHarvest);
            animator.enabled = true;
            // The animator is enabled only at harvest; setting the Get bool then starts its
            // animation.
            animator.SetBool(getBoolHash, true);
            plantedStateGo.SetActive(false);
            growingStateGo.SetActive(false);
            growedStateGo.SetActive(false);
            state = PlantState.Harvested;
        }

        void Start()
        {
            if(isWordsShowed)
            {
                isWordsShowed = false;
            }
        }

        /// <summary>
        /// Runs as a coroutine. While the card is showing, a tap on another pumpkin skips the card
        /// and harvests at once, because the flag is already set.
        /// </summary>
        IEnumerator OnMouseDown()
        {
            if (!Interactable) yield break;
            if (State == PlantState.Harvested)
            {
                yield break;
            }
            if(!isWordsShowed)
            {
                isWordsShowed = true;
                yield return plants._ShowWords(plants.wordsNanGua);
                // A second tap while the card was showing may have harvested it already.
                if (State == PlantState.Harvested) yield break;
            }
            Harvest();
        }
	}
}
