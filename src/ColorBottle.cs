/*
 * A paint bottle that is flown out of the box, parked at a slot, and then dragged onto the colour
 * machine. A drop within setRange of the machine's bottle spot returns the previously seated
 * bottle, seats this one with its lid off, and passes its colour to the machine and the shared
 * selection. A drop anywhere else throws the bottle back to its slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class ColorBottle : MonoBehaviour
    {
        public MakeColorLogic makeColorLogic;
        public ColorMachine colorMachine;
        public SpriteRenderer spBody;
        public SpriteRenderer spLid;
        public IParabolicTo parabolicTo;
        public IMoveTo moveTo;
        public IScaleTo scaleTo;
        public GameObject lid;
        public DogClothColor.Color colorType;
        public Color color;
        public WordPanel.Words wordsColor;
        public float setRange;
        /// <summary>
        /// Sorting order used while the bottle is seated on the machine.
        /// </summary>
        public int setOrder;
        public int normalOrder;
        public AudioClip audioColor, audioSet;

        /// <summary>
        /// Slot recorded by _PutInThePosition; PopBack throws the bottle back here, so that
        /// coroutine must run before any drop.
        /// </summary>
        private Vector2 putedPosition;
        private bool interactable;

        public bool Interactable
        {
            get
            {
                return interactable;
            }
            set
            {
                interactable = value;
            }
        }
        void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(colorMachine.transformBottleSet.position, setRange);
        }
        /// <summary>
        /// Plays this bottle's colour sound on every press, even when dragging is not allowed,
        /// after stopping any sound this bottle started earlier.
        /// </summary>
        void OnMouseDown()
        {
            AudioPlayer.GetInstance().StopAudio(this);
            AudioPlayer.GetInstance().PlayAudio(this, audioColor);
        }
        void OnMouseDrag()
        {
            if (interactable)
            {
                // Keeps the bottle's own z so its depth does not change to the camera's.
                float currentPositionZ = transform.position.z;
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePosition.z = currentPositionZ;
                transform.position = mousePosition;
            }
        }
        void OnMouseUp()
        {
            if (interactable)
            {
                if (Vector2.Distance(transform.position, colorMachine.transformBottleSet.position) < setRange)
                {
                    // The old bottle must be returned before SetNewBottle overwrites
                    // currentSetedBottle.
                    PopBackOldBottle();
                    SetNewBottle();
                    makeColorLogic.OnColorBottleSeted();
                }
                else
                {
                    PopBack();
                }
            }
        }
        public void SetSortingOrder(int order)
        {
            spBody.sortingOrder = order;
            // The lid sits one order above the body so it draws in front.
            spLid.sortingOrder = order + 1;
        }

        /// <summary>
        /// Shared by all bottles: the one now on the machine, or null before the first drop.
        /// </summary>
        static ColorBottle currentSetedBottle = null;
        // 放下原来设置在机器上的瓶子
        private void PopBackOldBottle()
        {
            if (currentSetedBottle != null)
            {
                currentSetedBottle.PopBack();
                currentSetedBottle.IfOpenLid(false);
                currentSetedBottle.Interactable = true;
                currentSetedBottle.SetSortingOrder(normalOrder);
            }

        }
        // 设置新的瓶子在机器上
        private void SetNewBottle()
        {
            // The seated bottle cannot be dragged again until another bottle replaces it.
            interactable = false;

            transform.position = colorMachine.transformBottleSet.position;
            IfOpenLid(true);
            colorMachine.SetColor(color);
            SetSortingOrder(setOrder);
            currentSetedBottle = this;

            DogClothColor.GetInstance().SelectedColor = colorType;
            PlayAudioSet();
        }

        private void PopBack()
        {
            parabolicTo.ParabolicTo(putedPosition, parabolicTo.time, parabolicTo.gravity);
        }
        public IEnumerator _FromBoxMoveToCenter(Vector2 from)
        {
            transform.position = from;
            // Starts at half size and grows to full size while flying to the world origin.
            transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            moveTo.MoveTo(Vector2.zero, moveTo.time, IMoveTo.Mode.World);
            scaleTo.ScaleTo(Vector3.one, 0.2f);
            while (moveTo.IsMoving)
            {
                yield return null;
            }
        }

        public IEnumerator _PutInThePosition(Vector2 position)
        {
            putedPosition = position;
            moveTo.MoveTo(position, moveTo.time, IMoveTo.Mode.World);
            while (moveTo.IsMoving)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Passing true hides the lid; passing false shows it.
        /// </summary>
        public void IfOpenLid(bool value)
        {
            lid.SetActive(!value);
        }
        private void PlayAudioSet()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioSet);
        }
    }
}
