/*
 * A draggable rake for the right land that works like the hoe. _WorkOrTimeOut shows the rake and
 * waits until landRight reports IsFullRaked or time seconds pass. It sets all slots active through
 * landRight only on timeout, and then hides the rake. Press and release set and clear the
 * animator's Work flag, while dragging moves the rake under the pointer at its own depth. Hit acts
 * only when hitPoint is inside workingRect. It then emits hit particles, passes the point to
 * landRight.BeRaked and plays the hit sound.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class ToolRake : MonoBehaviour
	{
		public Animator animator;
		public LandRight landRight;
		public Rect workingRect;
		public Transform hitPoint;
		public ParticleSystem effectAppear;
		public ParticleSystem effectHit;
		public ParticleSystem effectDisappear;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioEffect;

        private int workHash = Animator.StringToHash("Work");

        private void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.red;
			Gizmos.DrawLine(workingRect.min, workingRect.min + new Vector2(workingRect.width, 0));
			Gizmos.DrawLine(workingRect.min, workingRect.min + new Vector2(0, workingRect.height));
			Gizmos.DrawLine(workingRect.max, workingRect.max - new Vector2(workingRect.width, 0));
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

        public IEnumerator _WorkOrTimeOut(float time) 
		{
            Appear();
            float timer = 0;
            while (landRight.IsFullRaked == false && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
			// This check runs after the loop: a timer at or past time means the rake ran out of
			// time, even if the raking also finished on that frame.
			if (timer >= time)
			{
				yield return landRight._SetAllSlotsActive();
			}
            Disappear();
        }

        public void Hit() 
		{
            if (workingRect.Contains(hitPoint.position))
            {
                effectHit.Emit(20);
                landRight.BeRaked(hitPoint.position);
                PlayEffectAudio();
            }
        }

        private void PlayEffectAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioEffect, -1, 0, 0.5f);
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
            // The burst is placed at the rake's last position before the rake is deactivated, so
            // the effect shows where the rake was.
            effectDisappear.Emit(40);
            gameObject.SetActive(false);
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
        }
	}

}
