/*
 * A reaper that harvests plants while the player holds it. _WorkOrTimeOut shows the reaper, pans
 * myCamera to the right, and sets it working with a looping sound. It waits until every plant
 * IsHarvested or the timer passes time, and on timeout it harvests the rest. It then pans back to
 * center, stops the sound and hides. While the reaper is working and held down, Update harvests
 * each unharvested plant whose 2D distance to the head is under reaperRange. Releasing the reaper
 * throws it back to its start.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class ToolReaper : MonoBehaviour
	{
		public MyCamera myCamera;
		public Animator animator;
		public IParabolicTo parabolicTo;
		public Plant[] plants;
		public Transform transformHead;
		public float reaperRange;
        public ParticleSystem effectAppear;
        public ParticleSystem effectDisappear;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioReaper;

        private Vector3 orgPosition;
		private bool isPickedUp = false;
        /// <summary>
        /// Set only by Work and never cleared here, so once work has started, holding the reaper is
        /// all that Update needs.
        /// </summary>
        private bool isWorking = false;

        private int workBoolHash = Animator.StringToHash("Work");

        private void OnDrawGizmosSelected()
		{
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transformHead.position, reaperRange);
		}

        private void Start()
        {
			// Records the resting spot that the release throw returns to.
			orgPosition = transform.position;
        }

		private void OnMouseDown()
		{
			isPickedUp = true;
		}

		private void OnMouseDrag()
		{
			float z = transform.position.z;
			Vector3 pickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pickPos.z = z;
			transform.position = pickPos;
		}

        private void OnMouseUp()
        {
            isPickedUp = false;
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
        }

        public IEnumerator _WorkOrTimeOut(float time) 
		{
            Appear();
            yield return myCamera._MoveTo(myCamera.right);
			Work();
            PlayWorkAudio();
            float timer = 0;
            // The loop uses <= and the check below uses >, so the timeout branch runs only once
            // the timer has gone strictly past time.
            while (IsPlantsReapered() == false && timer <= time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            if (timer > time)
            {
                SetPlantsReapered();
            }
            yield return myCamera._MoveTo(myCamera.center);
            StopWorkAudio();
            Disappear();
        }

        private void PlayWorkAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioReaper, 100, 0, 0.2f);
        }

        private void StopWorkAudio() 
		{
            AudioPlayer.GetInstance().StopAudio(this);
        }

        private void Work()
		{
			isWorking = true;
            animator.SetBool(workBoolHash, true);
        }

        private void Appear()
        {
            effectAppear.transform.position = transform.position;
            effectAppear.Play();
            gameObject.SetActive(true);
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }

        private void Disappear()
        {
            effectDisappear.transform.position = transform.position;
            effectDisappear.Emit(40);
            gameObject.SetActive(false);
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
        }

        private bool IsPlantsReapered() 
		{
			for (int i = 0; i < plants.Length; i++)
			{
				if (plants[i].IsHarvested == false)
				{
					return false;
				}
			}
			return true;
		}
		
		private void SetPlantsReapered()
		{
            for (int i = 0; i < plants.Length; i++)
            {
                // Skipping plants that are already harvested keeps Harvest from running twice on
                // one plant.
                if (plants[i].IsHarvested == false)
                {
                    plants[i].Harvest();
                }
            }
        }

		private void Reaper()
		{
			for (int i = 0; i < plants.Length; i++)
            {
				if (plants[i].IsHarvested)continue;
				// For example, a plant at (3,0) with the head at (0,0) and reaperRange 4 is 3 away
				// and gets harvested; with range 3 it does not, because the test is strict.
				if (Vector2.Distance(plants[i].transform.position, transformHead.position) < reaperRange) 
				{
					plants[i].Harvest();
				}
            }
        }

		private void Update()
		{
			if (isPickedUp && isWorking)
			{
				Reaper();
			}
		}
	}
}
