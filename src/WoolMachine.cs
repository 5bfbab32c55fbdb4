/*
 * Opens through an animator flag and checks each frame until the wools report they are poured. It
 * then stops the hand hint and holds three more seconds before its caller continues.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class WoolMachine : MonoBehaviour
    {
        public Animator animator;
        public WoolsForWoolMachine wools;
        /// <summary>
        /// Hashed once per instance, so SetBool avoids a string lookup on each call.
        /// </summary>
        private int openBoolHash = Animator.StringToHash("Open");

        public IEnumerator _Working()
        {
            Open();
            yield return _WaitForWoolsPour();
            TipHand.GetInstance().Stop();
            yield return new WaitForSeconds(3f);
        }

        private IEnumerator _WaitForWoolsPour()
        {
            while (!wools.IsPoured)
            {
                yield return null;
            }
        }

        public void Open()
        {
            animator.SetBool(openBoolHash, true);
        }
        public void Close()
        {
            animator.SetBool(openBoolHash, false);
        }
    }

}
