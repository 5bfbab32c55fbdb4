/*
 * Opens through an animator flag and waits frame by frame until every assigned wool reports it is
 * washed, then closes. The scene logic waits on this coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class WashMachine : MonoBehaviour
    {
        public Animator animator;
        public IMoveTo moveTo;

        public Wool[] wools;

        public Vector2 startPosition, endPosition;

        private int openBoolHash = Animator.StringToHash("Open");

        public IEnumerator _Working()
        {
            Open();
            yield return _WaitForWoolWash();
            Close();
        }

        private IEnumerator _WaitForWoolWash()
        {
            while (!IsAllWoolsWashed())
            {
                yield return null;
            }
        }

        /// <summary>
        /// With an empty wools array this returns true straight away, so the wait ends without any
        /// washing.
        /// </summary>
        private bool IsAllWoolsWashed()
        {
            for (int i = 0; i < wools.Length; i++)
            {
                if (!wools[i].IsWashed)
                {
                    return false;
                }
            }
            return true;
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
