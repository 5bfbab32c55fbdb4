/*
 * A draggable seed sower that appears for one sowing phase. _SprikleSeedsOrTimeOut activates it
 * with an appear effect and sound. It then waits until sprikleCount sprinkles are used up or time
 * seconds pass, and finally hides the sower. Pressing sets the animator's Work flag and releasing
 * clears it, while dragging keeps the holder under the pointer. Sprinkle plays the sprinkle effect
 * and counts down only while the holder lies inside workingRect.
 */
using DragonBones;
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class SeedsHolder : MonoBehaviour //播种员
	{
		public Animator animator;
		public Rect workingRect;
        public ParticleSystem effectSprinkle;
        public ParticleSystem effectAppear;
        public ParticleSystem effectDisappear;
        public AudioClip audioSprinkleSeeds;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;

        private int workHash = Animator.StringToHash("Work");
        /// <summary>
        /// Counts the sprinkles still needed and is never reset, so if the count is already zero, a
        /// later call to _SprikleSeedsOrTimeOut ends right away.
        /// </summary>
        private int sprikleCount = 8;

        private void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.red;
			// Draws the rect's four edges from its min and max corners.
			Gizmos.DrawLine(workingRect.min, workingRect.min + new Vector2(workingRect.width,0));
			Gizmos.DrawLine(workingRect.min, workingRect.min + new Vector2(0,workingRect.height));
			Gizmos.DrawLine(workingRect.max, workingRect.max - new Vector2(workingRect.width,0));
			Gizmos.DrawLine(workingRect.max, workingRect.max - new Vector2(0,workingRect.height));
		}

		private void OnMouseDown()
		{
            animator.SetBool(workHash, true);
        }

		private void OnMouseUp()
		{
            animator.SetBool(workHash, false);
        }

		private void OnMouseDrag()
		{
			float z = transform.position.z;
			Vector3 pickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
			pickPos.z = z;
			transform.position = pickPos;
		}
		
		private void Sprinkle() 
		{
			// Rect.Contains reads the Vector3 as a Vector2, so z is ignored.
			if (workingRect.Contains(transform.position)) 
			{
                effectSprinkle.Play();
                sprikleCount--;
            }
        }

		public IEnumerator _SprikleSeedsOrTimeOut(float time) 
		{
			Appear();
            float timer = 0;
            while (sprikleCount > 0 && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            Disappear();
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

        private void PlaySprinkleAudio() 
		{
            AudioPlayer.GetInstance().PlayAudio(this, audioSprinkleSeeds);
        }
	}

}
