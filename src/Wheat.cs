/*
 * Wheat plant with the same stage objects, sound and particle burst per stage as the other plants,
 * but a tap never harvests it. The first tap among all wheat shows the word card, and that tap
 * also starts the reaper tool's work with a 20-second limit; Harvest is not called here. Two
 * static flags, reset in Start, make each of these happen once per scene. A static timestamp
 * limits how often the grow sound plays across all wheat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace privetia{
    public class Wheat : Plant 
	{

		public Plants plants;
        public ToolReaper toolReaper;
        public Animator animator;
        public Collider2D collider;
        public GameObject plantedStateGo;
        public GameObject growingStateGo;
        public GameObject growedStateGo;
        public AudioClip audioGrowUp;
        public AudioClip audioHarvest;
        public ParticleSystem effectStateChange;

        private PlantState state;

        private bool interactable = false;

        /// <summary>
        /// Time of the last grow sound from any wheat. It is shared so that many stalks growing
        /// together play one sound.
        /// </summary>
        static float currentPlayAudioTime;

		private int getBoolHash = Animator.StringToHash("Get");

		private static bool isWordsShowed = false;

        private static bool isReaperStarted = false;


        public override PlantState State { get { return state; } }
        public override bool IsHarvested { get { return state == PlantState.Harvested; } }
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
            float minAudioInterval = 0.2f;
            // The sound plays only if more than 0.2 s have passed since the last one. Calls at
            // 1.00 s and 1.10 s give one sound, since the 0.10 s gap is not over 0.2.
            if (Time.time - currentPlayAudioTime > minAudioInterval)
            {
                AudioPlayer.GetInstance().PlayAudio(this, audioGrowUp);
                currentPlayAudioTime = Time.time;
            }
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
            // Harvest starts the Get animation only after enabling the animator.
            animator.enabled = true;
            animator.SetBool(getBoolHash, true);
            plantedStateGo.SetActive(false);
            growingStateGo.SetActive(false);
            growedStateGo.SetActive(false);
            state = PlantState.Harvested;
        }

		void Start()
		{
			isWordsShowed = false;
            isReaperStarted = false;
		}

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
				yield return plants._ShowWords(plants.wordsGuZi);
			}
            // Started on this wheat rather than yielded, so OnMouseDown ends without waiting for
            // the reaper.
            if(!isReaperStarted)
            {
                isReaperStarted = true;
                StartCoroutine(toolReaper._WorkOrTimeOut(20.0f));
            }
        }
	}
}
