/*
 * A piece of shorn wool the player clicks to collect. SetOnPosition shows it at a point and gives
 * a click hint once. The first click starts a pickup that may first show a words panel, then shows
 * the bag, arcs and shrinks the wool into it, and adds it to the bag only on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    //剃下来的羊毛
    public class ShavedWools : MonoBehaviour
    {
        public WordPanel wordPanel;
        public IParabolicTo parabolicTo;
        public IScaleTo scaleTo;
        public Bag bag;
        public Transform transformBag;
        public WordPanel.Words wordsYangMao;

        /// <summary>
        /// Set when pickup starts and never cleared, so later clicks are ignored.
        /// </summary>
        bool isPicked;  //避免多次点击

        static bool isShowedWords = false;      //可怜又可爱的羊毛
        //羊毛的提示
        static bool isTiped = false;

        void Start()
        {
            // Each ShavedWools that runs Start clears this shared flag, so the words panel can
            // show again after that.
            isShowedWords = false;
        }

        private void OnMouseDown()
        {
            if (isPicked == false)
                PickUp();
        }

        public void SetOnPosition(Vector2 position)
        {
            gameObject.SetActive(true);
            // Keeps the wool's own z.
            transform.position = new Vector3(position.x, position.y, transform.position.z);

            //提示去收集剃下来的羊毛
            TipPickUp();
        }

        public void PickUp()
        {
            StartCoroutine(_PickUp());
        }

        //收集羊毛
        IEnumerator _PickUp()
        {
            // Stops any current hand hint.
            TipHand.GetInstance().Stop();
            isPicked = true;
            if(isShowedWords == false)
            {
                isShowedWords = true;
                // Waits for the panel coroutine, so the flight starts only after it ends.
                yield return wordPanel._Show(wordsYangMao);
            }

            bag.Show();
            parabolicTo.ParabolicTo(transformBag.position, parabolicTo.time, parabolicTo.gravity);
            // Shrinks to half size over the same time as the arc.
            scaleTo.ScaleTo(new Vector2(0.5f,0.5f),parabolicTo.time);
            while (parabolicTo.IsMoving)
                yield return null;

            // Added only after the arc ends.
            bag.AddWool(); 
        }

        //提示去收集剃下来的羊毛
        private void TipPickUp()
        {
            if (isTiped == true)
                return;
            // Unlike isShowedWords, this shared flag is never reset in the shown code.
            isTiped = true;

            TipHand.GetInstance().TipClick(transform.position, -1f, 2);
        }
    }
}
