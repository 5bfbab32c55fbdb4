/*
 * Lets the player send a set of leaves into the pot one at a time by dragging on this object.
 * _ClipLeavesToPot throws the cabbage in and enables the collider. It then waits until every leaf
 * has been released, disables the collider and throws the cabbage back to where Start found it.
 * Each drag moves the current leaf, not the cabbage. Each release launches that leaf toward
 * targetPosition on its own coroutine, which hides the leaf and calls pot.AddLeaf once it lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 白菜叶
    /// </summary>
    public class CabbageForCook : MonoBehaviour {
        // 锅
        public Pot pot;
        // 白菜叶
        public IParabolicTo[] cabbageLeaves;
        // 白菜的抛物线
        public IParabolicTo parabolicTo;
        // 碰撞体
        public Collider2D collider;
        // 出现的初始点
        public Vector2 startPosition;
        // 拖动目标位置
        public Vector2 targetPosition;
        // 白菜出现的音效
        public AudioClip audioAppear;
        // 白菜消失的音效
        public AudioClip audioDisappear;
        // 白菜掉入锅中的音效
        public AudioClip audioLeafDown;

        // 白菜叶的脚标
        private int cabbageLeafIndex;
        private Vector3 orgPosition;

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }

        // Start is called before the first frame update
        void Start() {
            orgPosition = transform.position;
        }

        /// <summary>
        /// 鼠标按下的时候播放白菜掉入锅中的音效
        /// </summary>
        private void OnMouseDown() {
            AudioPlayer.GetInstance().PlayAudio(this, audioLeafDown);
        }

        private void OnMouseUp() {
            if (cabbageLeafIndex < cabbageLeaves.Length) {
                // The post-increment passes the current leaf and then moves on. With three leaves,
                // the releases use indexes 0, 1 and 2. After that the index equals Length, and
                // later drags and releases do nothing. No distance check is made, so a release
                // anywhere sends the leaf.
                StartCoroutine(_PutLeafToPot(cabbageLeaves[cabbageLeafIndex++]));
            }
        }

        private void OnMouseDrag() {
            if (cabbageLeafIndex < cabbageLeaves.Length) {
                float z = cabbageLeaves[cabbageLeafIndex].transform.position.z;
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePosition.z = z;
                cabbageLeaves[cabbageLeafIndex].transform.position = mousePosition;
            }
        }

        /// <summary>设置可交互性</summary>
        private void SetInteractable(bool value) {
            collider.enabled = value;
        }

        /// <summary>把白菜叶放到锅内</summary>
        private IEnumerator _PutLeafToPot(IParabolicTo leaf) {
            leaf.ParabolicTo(targetPosition, leaf.time, leaf.gravity);
            while (leaf.IsMoving) {
                yield return null;
            }
            // The leaf is hidden only after it lands, and pot.AddLeaf is called once per leaf.
            leaf.gameObject.SetActive(false);
            pot.AddLeaf();
        }

        /// <summary>把白菜叶放到锅内</summary>
        public IEnumerator _ClipLeavesToPot() {
            yield return _Appear();
            SetInteractable(true);
            yield return _WaitForLeavesToPot();
            SetInteractable(false);
            yield return _Disappear();
        }

        /// <summary>白菜出现</summary>
        private IEnumerator _Appear() {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }

        /// <summary>等待白菜叶放到锅内</summary>
        private IEnumerator _WaitForLeavesToPot() {
            TipHand.GetInstance().TipSlideParabolic(gameObject, targetPosition);
            while (cabbageLeafIndex < cabbageLeaves.Length) {
                yield return null;
            }
            // Needs at least one leaf, because it reads index Length - 1. Waiting on the
            // last-released leaf keeps the hint showing until that leaf stops.
            while (cabbageLeaves[cabbageLeafIndex - 1].IsMoving) {
                yield return null;
            }
            TipHand.GetInstance().Stop();
        }

        /// <summary>白菜消失</summary>
        private IEnumerator _Disappear() {
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
        }
    }
}
