/*
 * Lets the player drag this object into a circular drop zone, then plays its fall step and throws
 * it away. _FallRiceToCooker runs three steps in order. _MoveToTargetPosition enables the collider
 * and waits for OnMouseUp to set isInTargetRange. _FallRice plays the Fall animation and a sound
 * for fallRiceTime seconds. _Disappear throws the object to disappearPosition. The mouse callbacks
 * need the enabled collider, so dragging is possible only during the move step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 放大米
    /// </summary>
    public class BasketRice : MonoBehaviour {
        // 抛物线
        public IParabolicTo parabolicTo;
        // 动画组件
        public Animator animator;
        // 碰撞体
        public Collider2D collider;
        //拖动目标位置
        public Vector2 targetPosition;
        // 盒子原始位置
        [HideInInspector]
        public Vector2 startPosition;
        // 盒子掉落位置
        public Vector2 disappearPosition;
        // 检测范围中心
        public Vector2 detectPosition;
        // 检测半径
        public float detectRange;
        // 大米完全掉出来的时间
        public float fallRiceTime;
        // 缩回的音效
        public AudioClip audioPopBack;
        // 米掉下的音效
        public AudioClip aduioAddRise;

        // 是否在检测范围内
        private bool isInTargetRange;

        /// <summary>
        /// Hashed once so SetBool does not look up the parameter by its string name on each call.
        /// </summary>
        private int fallBoolHash = Animator.StringToHash("Fall");

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }

        /// <summary>
        /// 松开鼠标
        /// </summary>
        private void OnMouseUp() {
            // The Vector2 conversion drops z. With detectPosition (0, 0) and detectRange 1, a
            // release at (0.6, 0.6) is about 0.85 away and counts. A release at (0.8, 0.8) is
            // about 1.13 away, so the object is thrown back to startPosition instead.
            if (Vector2.Distance(transform.position, detectPosition) < detectRange) {
                isInTargetRange = true;
            } else {
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
            }
        }

        /// <summary>
        /// 拖动
        /// </summary>
        private void OnMouseDrag() {
            float z = transform.position.z;
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The converted mouse point lies at the camera's depth because Input.mousePosition has
            // zero z, so the object's own z is put back to keep it on its layer.
            mousePosition.z = z;
            transform.position = mousePosition;
        }

        /// <summary>设置可交互性</summary>
        private void SetInteractable(bool value) {
            collider.enabled = value;
        }

        /// <summary>把大米放到煎锅中</summary>
        public IEnumerator _FallRiceToCooker() {
            yield return _MoveToTargetPosition();
            yield return _FallRice();
            yield return _Disappear();
        }

        /// <summary>掉落米</summary>
        private IEnumerator _FallRice() {
            AudioPlayer.GetInstance().PlayAudio(this, aduioAddRise, -1, 0.3f, 0.3f);
            animator.SetBool(fallBoolHash, true);
            yield return new WaitForSeconds(fallRiceTime);
            AudioPlayer.GetInstance().StopAudio(this);
        }

        /// <summary>移动到targetPosition</summary>
        private IEnumerator _MoveToTargetPosition() {
            TipHand.GetInstance().TipSlideParabolic(gameObject, targetPosition);
            SetInteractable(true);
            while (!isInTargetRange) {
                yield return null;
            }
            SetInteractable(false);
            // Snaps to the exact target, so any drop inside the circle leads to the same pour
            // position.
            transform.position = targetPosition;
            TipHand.GetInstance().Stop();
        }

        /// <summary>消失</summary>
        private IEnumerator _Disappear() {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
            parabolicTo.ParabolicTo(disappearPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
        }
    }
}
