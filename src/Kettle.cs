/*
 * Lets the player pour water from a kettle into a drop zone. _FallWaterToCooker throws the kettle
 * to startPosition. _MoveToTargetPosition then shows the hint, enables the collider and waits for
 * OnMouseUp to find the kettle within detectRange of detectPosition. The kettle then snaps to
 * targetPosition. _FallWater runs the Fall animation and a sound for fallWaterTime seconds, and
 * _Disappear throws the kettle back to where Start found it. A release outside the zone throws the
 * kettle back to startPosition for another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 水壶
    /// </summary>
    public class Kettle : MonoBehaviour {
        // 动画组件
        public Animator animator;
        // 抛物线
        public IParabolicTo parabolicTo;
        // 碰撞体
        public Collider2D collider;
        //加水口
        public ParticleSystem effectWater;

        // 开始时候的位置
        public Vector2 startPosition;
        // 目标位置
        public Vector2 targetPosition;
        // 检测位置
        public Vector2 detectPosition;
        // 检测范围
        public float detectRange;
        // 加水的时间
        public float fallWaterTime;
        // 白水出现的声音
        public AudioClip audioAppear;
        // 白水消失的声音
        public AudioClip audioDisappear;
        // 加水到煎盘的声音
        public AudioClip audioAddWater;

        // 水壶原来的位置
        private Vector3 orgPosition;
        // 是否在检测范围内
        private bool isInTargetRange;

        private int fallBoolHash = Animator.StringToHash("Fall");

        // Start is called before the first frame update
        private void Start() {
            // _Disappear throws the kettle back to this point.
            orgPosition = transform.position;
        }

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }

        /// <summary>
        /// 松开鼠标
        /// </summary>
        private void OnMouseUp() {
            // Compares only x and y. With detectRange 0.5, a release 0.4 from detectPosition sets
            // the flag. A release 0.6 away sends the kettle back to startPosition and plays
            // audioDisappear.
            if (Vector2.Distance(transform.position, detectPosition) < detectRange) {
                isInTargetRange = true;
            } else {
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            }
        }

        /// <summary>
        /// 拖动
        /// </summary>
        private void OnMouseDrag() {
            float z = transform.position.z;
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = z;
            // The kettle's own z is put back, because the converted mouse point carries the
            // camera's depth.
            transform.position = mousePosition;
        }

        /// <summary>设置可交互性</summary>
        private void SetInteractable(bool value) {
            collider.enabled = value;
        }

        /// <summary>把白水放到煎盘中</summary>
        public IEnumerator _FallWaterToCooker() {
            yield return _Appear();
            yield return _MoveToTargetPosition();
            yield return _FallWater();
            yield return _Disappear();
        }

        /// <summary>移动到targetPosition</summary>
        private IEnumerator _MoveToTargetPosition() {
            TipHand.GetInstance().TipSlideParabolic(gameObject, targetPosition);
            SetInteractable(true);
            while (!isInTargetRange) {
                yield return null;
            }
            SetInteractable(false);
            // Clearing the flag means a later call waits for a new release inside the zone instead
            // of passing straight through.
            isInTargetRange = false;
            transform.position = targetPosition;
            TipHand.GetInstance().Stop();
        }

        /// <summary>倒水</summary>
        private IEnumerator _FallWater() {
            animator.SetBool(fallBoolHash, true);
            AudioPlayer.GetInstance().PlayAudio(this, audioAddWater, -1, 0.3f, 0.5f);
            yield return new WaitForSeconds(fallWaterTime);
            AudioPlayer.GetInstance().StopAudio(this);
            // The Fall bool is cleared after the wait, so the state set at the start of the pour
            // is switched off before the kettle leaves.
            animator.SetBool(fallBoolHash, false);
        }

        /// <summary>出现</summary>
        private IEnumerator _Appear() {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }

        /// <summary>消失</summary>
        private IEnumerator _Disappear() {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
        }

        //加水时候粒子效果的显示和消失
        private void PlayEffectWater() {
            effectWater.Play();
        }

        private void StopEffectWater() {
            effectWater.Stop();
        }
    }
}
