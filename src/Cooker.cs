/*
 * Runs the pan-cooking step. _Work throws the cooker to startPosition and plays a sound. It then
 * yields on basketRice._FallRiceToCooker and kettle._FallWaterToCooker in turn, and each of these
 * waits for the player's drag. After both, _Cook sets the Cook bool and waits cookTime seconds,
 * and _Disappear throws the cooker back to the position Start recorded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 煎盘
    /// </summary>
    public class Cooker : MonoBehaviour {
        // 抛物线
        public IParabolicTo parabolicTo;
        // 动画
        public Animator animator;
        // 大米
        public BasketRice basketRice;
        // 白开水
        public Kettle kettle;
        // 开始的位置
        public Vector2 startPosition;
        // 煎烤的时间
        public float cookTime;
        // 煎盘出现的声音
        public AudioClip audioAppear;
        // 煎盘消失的声音
        public AudioClip audioDisappear;
        // 放下大米和水的声音
        public AudioClip audioPutRiseAndWater;

        private Vector3 orgPosition;

        private int cookBoolHash = Animator.StringToHash("Cook");

        // Start is called before the first frame update
        void Start() {
            orgPosition = transform.position;
        }

        /// <summary>出现</summary>
        public IEnumerator _Appear() {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }

        /// <summary>消失</summary>
        public IEnumerator _Disappear() {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
        }

        /// <summary>
        /// Each yield return waits for the nested coroutine to finish. The rice step must therefore
        /// end before the kettle step starts, and cooking begins only after both.
        /// </summary>
        public IEnumerator _Work() {
            // 出现
            yield return _Appear();
            // 播放大米、白水开的放音效
            AudioPlayer.GetInstance().PlayAudio(this, audioPutRiseAndWater);
            // 把大米放到煎盘中
            yield return basketRice._FallRiceToCooker();
            // 把白水放到煎盘中
            yield return kettle._FallWaterToCooker();
            // 煎烤
            yield return _Cook();
            // 消失
            yield return _Disappear();
        }

        /// <summary>煎烤</summary>
        private IEnumerator _Cook() {
            animator.SetBool(cookBoolHash, true);
            // The Cook bool is left set; only the wait length decides when _Work moves on.
            yield return new WaitForSeconds(cookTime);
        }
    }
}
