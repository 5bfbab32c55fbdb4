/*
 * Moves a pumpkin bowl along a parabola to startPosition, and back to the position recorded in
 * Start, playing a clip on arrival or departure. Callers await _Appear and _Disappear as
 * coroutines, which poll parabolicTo.IsMoving every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class PumpkinBowl : MonoBehaviour
    {
        public Animator animator;
        public IParabolicTo parabolicTo;
        public Vector2 startPosition;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;

        int addPumpkinBoolHash = Animator.StringToHash("Add");
        Vector2 orgPosition;

        private void Start()
        {
            orgPosition = transform.position;
        }
        public IEnumerator _Appear()
        {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }
        public IEnumerator _Disappear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
        }
        public void AddPumpkinAnimation()
        {
            // This sets a bool, not a trigger, so the Add state stays true until something else
            // clears it.
            animator.SetBool(addPumpkinBoolHash, true);
        }
    }

}
