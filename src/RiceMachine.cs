/*
 * Runs the rice-machine step. _Work flies the machine in and brings in the wheat, then waits for
 * the player to drag the wheat onto the machine. It runs the work animation and sound for
 * workingTime, swaps in the rice basket and flies the machine back to where Start found it. Start
 * plays and at once stops the DragonBones work animation. The working motion in PlayWorkState is
 * driven by the Animator's Work bool instead.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace privetia
{
    public class RiceMachine : MonoBehaviour
    {
        const string workAnimationName = "newAnimation";

        public UnityArmatureComponent dragonboneMachine;
        public Animator animator;
        [Space]
        public BasketRice basketRice;
        public Transform transformBasketRice;
        public float workingTime;
        [Header("public References")]
        public IParabolicTo parabolicTo;
        public WheatsForMachine wheats;
        public Vector2 startPosition;
        public AudioClip voicePutWheatsToMachine;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioRiceMachine;

        int workBoolHash = Animator.StringToHash("Work");
        Vector3 orgPosition;
        private void Start()
        {
            orgPosition = transform.position;
            dragonboneMachine.animation.Play(workAnimationName);
            dragonboneMachine.animation.Stop();
        }
        public IEnumerator _Work()
        {
            yield return _Appear();
            yield return wheats._Appear();

            AudioPlayer.GetInstance().PlayAudio(this, voicePutWheatsToMachine);
            // 拖动到碾米机
            yield return wheats._MoveToTargetPosition();

            // 播放碾米机工作动画
            yield return PlayWorkState();

            // 篮子上升
            SetBasketRiseToPosition();
            // Holds for one second after the basket swap before the machine flies away.
            yield return new WaitForSeconds(1);
            yield return _Disappear();
        }
        IEnumerator _Appear()
        {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }
        IEnumerator _Disappear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
        }

        public void SetBasketRiseToPosition()
        {
            // The basket takes the placeholder's position and adopts it as its startPosition; then
            // the placeholder is hidden.
            basketRice.transform.position = transformBasketRice.position;
            basketRice.startPosition = transformBasketRice.position;
            transformBasketRice.gameObject.SetActive(false);
        }
        IEnumerator PlayWorkState()
        {
            // The clip is stopped explicitly after workingTime, so that field, not the clip,
            // bounds how long it is heard.
            AudioPlayer.GetInstance().PlayAudio(this, audioRiceMachine, 100f, 0.5f, 0.2f);
            animator.SetBool(workBoolHash, true);
            yield return new WaitForSeconds(workingTime);
            AudioPlayer.GetInstance().StopAudio(this);
            animator.SetBool(workBoolHash, false);
        }
        void PlayWorkAnimation()
        {
            dragonboneMachine.animation.Play(workAnimationName);
        }
        void StopWorkAnimation()
        {
            dragonboneMachine.animation.Play(workAnimationName,1);
        }
    }

}
