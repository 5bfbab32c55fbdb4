/*
 * Moves a plate in and out. _Appear throws it to startPosition and plays audioAppear after it
 * lands. _Disappear plays audioDisappear first and throws the plate back to the position Start
 * recorded. Each yields until IsMoving is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 餐盘
    /// </summary>
    public class Plate : MonoBehaviour {
        // 抛物线
        public IParabolicTo parabolicTo;
        // 开始的位置
        public Vector2 startPosition;
        // 餐盘出现的声音
        public AudioClip audioAppear;
        // 餐盘消失的声音
        public AudioClip audioDisappear;

        private Vector2 orgPosition;

        // Start is called before the first frame update
        void Start() {
            // _Disappear returns the plate here, so this must be recorded before any move.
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
    }
}
