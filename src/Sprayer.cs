/*
 * A watering can that appears for one watering phase. _SprayForSecondAndPlantBreakOut shows it and
 * waits one second. It then starts every water effect with a sound and keeps spraying for time
 * seconds. Next it waits for landLeft's vegetables to break out, stops the spray, pauses one
 * second and hides the can. A click fires the animator's Rotate trigger.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
	public class Sprayer : MonoBehaviour //水壶
	{
		public Animator animator;
		public LandLeft landLeft;
        public ParticleSystem[] effectWaters;
        public ParticleSystem effectAppear;
        public ParticleSystem effectDisappear;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioEffectWater;

        private int rotateHash = Animator.StringToHash("Rotate");

		public void OnMouseDown()
		{
            animator.SetTrigger(rotateHash);
        }

		public IEnumerator _SprayForSecondAndPlantBreakOut(float time) //只喷洒几秒，然后植物生长结束
		{
            Appear();
            // The timer only counts after the one-second wait, because the loop starts after it.
            float timer = 0;
			yield return new WaitForSeconds(1);
            SprayStart();
            while (timer < time)
            {
                timer += Time.deltaTime;
                yield return null;
            }
            // The spray stays on through the whole break-out coroutine, so water keeps playing
            // while the vegetables grow.
            yield return landLeft._VegetablesBreakOut();
            SprayStop();
            yield return new WaitForSeconds(1);
            Disappear();
        }

        private void SprayStart()
        {
            // SprayStop ends this sound with StopAudio, passing the same owner, this.
            AudioPlayer.GetInstance().PlayAudio(this, audioEffectWater, 100, 0, 0.2f);
            for (int i = 0; i < effectWaters.Length; i++)
            {
                effectWaters[i].Play();
            }

        }

        private void SprayStop()
        {
            AudioPlayer.GetInstance().StopAudio(this);
            for (int i = 0; i < effectWaters.Length; i++)
            {
                effectWaters[i].Stop();
            }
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
