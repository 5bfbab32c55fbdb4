/*
 * Runs the pumpkin-cutting step. _MakeClips brings in the plate and the pumpkin, enables the knife
 * and waits until pumpkinCutable reports IsCutDone; then the player may drag the pumpkin. On
 * release, the pumpkin flies along a parabola to targetPosition while scaling to 0.8. When
 * parabolicTo raises onMoveFinished, the pumpkin deactivates and hands off to the pan. _MakeClips
 * waits only for the press in OnMouseDown, so the plate may leave while the pumpkin is still in
 * flight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace privetia
{
    public class PumpkinForCook : MonoBehaviour
    {
        public Plate plate;
        public Knife knife;
        public Pan pan;
        [Space]
        public IParabolicTo parabolicTo;
        public IScaleTo scaleTo;
        public PumpkinCutable pumpkinCutable;
        public Collider2D collider;
        [Space]
        public Vector2 startPosition;
        public Vector2 targetPosition;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioCutPumpkin;
        public AudioClip audioPutToPan;

        Vector2 orgPosition;
        Vector2 mouseEnterPosition;
        bool isClickDown;

        private void Start()
        {
            // Dragging and cutting stay off until _MakeClips enables them, in order.
            collider.enabled = false;
            pumpkinCutable.enabled = false;
            orgPosition = transform.position;
        }
        private void OnMouseDown()
        {
            isClickDown = true;
        }
        private void OnMouseUp()
        {
            isClickDown = false;
            // The listener is added on release, so OnMoveToTheTarget runs when this flight ends.
            parabolicTo.onMoveFinished.AddListener(OnMoveToTheTarget);
            parabolicTo.ParabolicTo(targetPosition, parabolicTo.time, parabolicTo.gravity);
            scaleTo.ScaleTo(Vector2.one * 0.8f, parabolicTo.time);
        }
        private void OnMouseDrag()
        {
            float orgZPosition = transform.position.z;
            var mousePosition = (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = orgZPosition;
            transform.position = mousePosition;
        }
        void SetDragable(bool value)
        {
            collider.enabled = value;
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
        IEnumerator _WaitForCutOff()
        {
            // The hint hand traces a vertical swipe from one unit above the pumpkin to one unit
            // below it.
            TipHand.GetInstance().TipSlideLine(transform.position + new Vector3(0, 1, 0), transform.position + new Vector3(0, -1, 0));

            while (!pumpkinCutable.IsCutDone)
            {
                yield return null;
            }

            TipHand.GetInstance().Stop();
        }


        public IEnumerator _MakeClips()
        {
            yield return plate._Appear();
            yield return _Appear();
            AudioPlayer.GetInstance().PlayAudio(this, audioCutPumpkin);
            // Cutting is allowed only after the pumpkin has landed. The knife is disabled again as
            // soon as the cut is done.
            pumpkinCutable.IsCanBeCut = true;
            knife.Enable(true);
            yield return _WaitForCutOff();
            knife.Enable(false);


            SetDragable(true);
            AudioPlayer.GetInstance().PlayAudio(this, audioPutToPan);

            // Waits only for the press; the release in OnMouseUp starts the flight to the pan
            // independently.
            yield return _WaitForClickDown();
            SetDragable(false);

            yield return plate._Disappear();
        }
        IEnumerator _WaitForClickDown()
        {
            while (!isClickDown)
            {
                yield return null;
            }
        }
        /// <summary>
        /// Called through parabolicTo.onMoveFinished once the release flight reaches
        /// targetPosition.
        /// </summary>
        public void OnMoveToTheTarget()
        {
            gameObject.SetActive(false);
            pan.PutPumpkin();
        }
    }

}
