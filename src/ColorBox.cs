/*
 * Slides a box of bottles into view, then hands out each bottle one at a time with its word shown.
 * Afterwards it slides back to where it started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class ColorBox : MonoBehaviour
    {
        public IMoveTo moveTo;
        public WordPanel wordPanel;

        public ColorBottle[] colorBottles;
        public GameObject[] bottlesInBox;
        public Transform[] bottlePositions;
        public Vector2 startPosition;
        public AudioClip audioPopUp;

        /// <summary>
        /// World position captured in Start and used as the return point for _Disappear.
        /// </summary>
        private Vector2 orgPosition;
        void Start()
        {
            orgPosition = transform.position;
        }

        public IEnumerator _GetAllBottles()
        {
            // The arrays are indexed together, so bottlesInBox and bottlePositions need at least
            // as many entries as colorBottles. Each bottle finishes flying, showing its word and
            // being placed before the next one starts, and its in-box copy is hidden as it leaves.
            for (int i = 0; i < colorBottles.Length; i++)
            {
                bottlesInBox[i].SetActive(false);
                yield return colorBottles[i]._FromBoxMoveToCenter(bottlesInBox[i].transform.position);
                yield return wordPanel._Show(colorBottles[i].wordsColor);
                yield return colorBottles[i]._PutInThePosition(bottlePositions[i].position);
            }
        }

        public IEnumerator _Appear()
        {
            moveTo.MoveTo(startPosition, moveTo.time, IMoveTo.Mode.World);
            while (moveTo.IsMoving)
            {
                yield return null;
            }
            PlayAudioPopUp();
        }

        public IEnumerator _Disappear()
        {
            moveTo.MoveTo(orgPosition, moveTo.time, IMoveTo.Mode.World);
            while (moveTo.IsMoving)
            {
                yield return null;
            }
        }
        private void PlayAudioPopUp()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopUp);
        }
    }
}
