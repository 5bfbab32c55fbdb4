/*
 * Cabbage plant whose growth stages each play the grow sound, emit a particle burst at the cabbage
 * and leave only the matching stage object active. A tap on any interactable, unharvested cabbage
 * harvests it. The first tap among all cabbages in a scene first waits for the word card on the
 * shared Plants object; a static flag, cleared in Start, tracks this. Taps are ignored while
 * Interactable is false, which also disables the collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class Cabbage : Plant
    {
        public Animator animator;
        public Plants plants;
        public Collider2D collider;
        public GameObject plantedStateGo;
        public GameObject growingStateGo;
        public GameObject growedStateGo;
        public ParticleSystem effectStateChange;
        public AudioClip audioGrowUp;
        public AudioClip audioHarvest;

        private PlantState state;
        private bool interactable = false;

        private int getBoolHash = Animator.StringToHash("Get");

        /// <summary>
        /// Shared by every Cabbage, so only one tap per scene shows the word card. Static fields
        /// outlive scene loads, which is why Start resets it.
        /// </summary>
        private static bool isWordsShowed = false;

        public override PlantState State { get { return state; } }
        public override bool IsHarvested { get { return state == PlantState.Harvested; } }
        /// <summary>
        /// Keeps the collider in step with the flag, so OnMouseDown is not even raised while the
        /// cabbage is not interactable.
        /// </summary>
        public override bool Interactable { 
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
            // The animator is turned on before the Get parameter is set, so the harvest animation
            // runs. All three stage objects are hidden.
            animator.enabled = true;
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
        /// Unity runs an IEnumerator OnMouseDown as a coroutine, so the tap can wait for the word
        /// card before harvesting.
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
                yield return plants._ShowWords(plants.wordsBaiCai);
                // A second tap while the card was showing may have harvested it already.
                if (State == PlantState.Harvested) yield break;
            }
            Harvest();
        }
	}
}
