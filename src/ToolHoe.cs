/*
 * A draggable hoe for the left land. _WorkOrTimeOut shows the hoe and waits until landLeft reports
 * IsFullHoed or time seconds pass. Only on timeout does it have landLeft set all its slots active,
 * and then it hides the hoe. Pressing sets the animator's Work flag and releasing clears it, while
 * dragging keeps the hoe under the pointer at its own depth. Hit acts only when hitPoint lies
 * inside workingRect. It then emits 20 hit particles, passes the point to landLeft.BeHoed and
 * plays the hit sound.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class ToolHoe : MonoBehaviour
	{
		public Animator animator;
		public LandLeft landLeft;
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

        public IEnumerator _WorkOrTimeOut(float time) 
		{
            Appear();
            float timer = 0;
            while (landLeft.IsFullHoed == false && timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            // A timer at or past time means the loop ended by timeout; if the land also filled on
            // that frame, the slots are still set active.
            if (timer >= time)
            {
                yield return landLeft._SetAllSlotsActive();
            }
            Disappear();
        }

        public void Hit() 
		{
            // Contains reads the hit point as a Vector2, so only its x and y are tested against
            // the rect.
            if (workingRect.Contains(hitPoint.position))
			{
                effectHit.Emit(20);
                landLeft.BeHoed(hitPoint.position);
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
            effectDisappear.Emit(40);
            gameObject.SetActive(false);
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
        }
	}

}
