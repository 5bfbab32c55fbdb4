/*
 * Moves a bowl between its scene position and startPosition and plays its pour animation with
 * smoke. Start records the scene position in orgPosition. _Appear throws the bowl to startPosition
 * and plays its sound after landing, while _Disappear plays its sound first and throws the bowl
 * back to orgPosition. AddSoup sets the Poured bool and starts effectSmoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 碗
    /// </summary>
    public class Bowl : MonoBehaviour {
        // 动画
        public Animator animator;
        // 抛物线
        public IParabolicTo parabolicTo;
        // 开始的位置
        public Vector2 startPosition;
        // 加汤的烟
        public ParticleSystem effectSmoke;
        // 碗放下的声音
        public AudioClip audioAppear;
        // 碗取走的声音
        public AudioClip audioDisappear;

        private Vector2 orgPosition;

        private int addBoolHash = Animator.StringToHash("Poured");

        // Start is called before the first frame update
        void Start() {
            // _Disappear returns here, so this must be recorded before the bowl is first moved.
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
            // Both moves poll IsMoving each frame, so a caller that yields on them resumes only
            // after the bowl has landed.
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
        }

        /// <summary>加汤</summary>
        public void AddSoup() {
            animator.SetBool(addBoolHash, true);
            PlayEffectSmoke();
        }

        /// <summary>播放烟雾特效</summary>
        private void PlayEffectSmoke() {
            effectSmoke.Play();
        }

        /// <summary>停止烟雾特效</summary>
        private void StopEffectSmoke() {
            effectSmoke.Stop();
        }
    }
}
