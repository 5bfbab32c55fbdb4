/*
 * Turns a pointer pass over this collider into a slice. The entry and exit points give a midpoint
 * and a direction, which are handed to CutOff when IsCanBeCut is set. IsCutDone reports completion
 * through the tree of children.
 */
using UnityEngine;

namespace privetia {
    /// <summary>可切割的</summary>
    public class Cutable : MonoBehaviour {
        /// <summary>切块列表</summary>
        public Cutable[] children;

        // 鼠标进入的位置
        private Vector2 mouseEnterPosition;
        // 是否被切开
        protected bool isBeCutOff;
        // 是否可以被切
        private bool isCanBeCut;

        /// <summary>是否所有的节点都切完</summary>
        public virtual bool IsCutDone {
            get {
                // A node without children reports its own flag. A node with children ignores its
                // own flag and is done only when every child is. With children A and B, where A is
                // done and B is not, the result is false.
                if (children.Length == 0) {
                    return isBeCutOff;
                } else {
                    for (int i = 0; i < children.Length; i++) {
                        if (!children[i].IsCutDone) {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        /// <summary>是否可以被切</summary>
        public bool IsCanBeCut {
            get { return isCanBeCut; }
            set { isCanBeCut = value; }
        }

        private void OnMouseEnter() {
            mouseEnterPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        private void OnMouseExit() {
            Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector2 sliceVector = mousePosition - mouseEnterPosition;
            // Entering at (0, 0) and leaving at (2, 1) gives sliceVector (2, 1) and a centre of
            // (1, 0.5).
            Vector2 centerPosition = (mouseEnterPosition + mousePosition) * 0.5f;
            if (isCanBeCut) {
                CutOff(centerPosition, sliceVector);
            }
        }

        /// <summary>
        /// Empty here; a subclass decides what a slice does.
        /// </summary>
        public virtual void CutOff(Vector2 position, Vector2 sliceVector) {

        }

        public virtual void BeCutOff() {
            isBeCutOff = true;
        }
    }
}
