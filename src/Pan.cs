/*
 * Runs the pumpkin stir-fry. _CookPumpkin brings in the stove and the pan and waits for PutPumpkin
 * to be called. It then gives ten seconds of free dragging, during which the pumpkins follow the
 * pan, and runs the salt step. Finally the player drags the pan over the bowl to tip the pumpkin
 * out, and both objects leave. isStirfryStart is the shared switch: it makes OnMouseDown start the
 * Cook animation, makes every OnMouseUp throw the pan back to startPosition, and makes Update move
 * each piece by the pan's per-frame offset. Outside the stir-fry, OnMouseUp instead tests the drop
 * zone and sets isInTargetRange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia {
    /// <summary>
    /// 锅
    /// </summary>
    public class Pan : MonoBehaviour {
        // 炉灶
        public Furnace furnace;
        // 盐罐
        public Salt salt;
        // 盛放南瓜碗
        public PumpkinBowl pumpkinBowl;
        // 切好的南瓜块
        public PumpkinInPan[] pumpkins;
        // 南瓜块的动画
        public Animator pumpkinAnimator;
        // 抛物线
        public IParabolicTo parabolicTo;
        // 碰撞体
        public Collider2D collider;
        // 放下的南瓜
        public GameObject pumpkin;

        // 开始的位置
        public Vector2 startPosition;
        // 目标位置
        public Vector2 targetPosition;
        // 检测位置
        public Vector2 detectPosition;
        // 检测半径
        public float detectRange;
        // 南瓜放入锅的动画时间
        public float putPumpkinAnimationTime;
        // 锅出现的声音
        public AudioClip audioAppear;
        // 锅消失的声音
        public AudioClip audioDisappear;
        // 炒南瓜的语音
        public AudioClip audioStirfry;
        // 放盐的声音
        public AudioClip audioAddSalt;
        // 锅里的到盛放碗的声音
        public AudioClip audioAddToBowl;

        // 锅最开始的位置
        private Vector2 orgPosition;
        // 是否已经放入了南瓜
        private bool isPutPumpkin;
        // 是否炒南瓜开始
        private bool isStirfryStart;
        // 是否在检测范围内
        private bool isInTargetRange;

        /// <summary>
        /// Out drives tipping the pumpkin into the bowl and Cook drives the stir motion, both on
        /// pumpkinAnimator.
        /// </summary>
        private int putPumpkinBoolHash = Animator.StringToHash("Out");
        private int stirfryBoolHash = Animator.StringToHash("Cook");

        /// <summary>
        /// Positive infinity means no sample yet; Update replaces it on the first stir-fry frame.
        /// </summary>
        private Vector2 lastPosition = Vector2.positiveInfinity;

        private void OnDrawGizmosSelected() {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }

        // Start is called before the first frame update
        void Start() {
            orgPosition = transform.position;
        }

        /// <summary>在锅上放南瓜</summary>
        public void PutPumpkin() {
            pumpkin.SetActive(true);
            // Releases _WaitForPutPumpkin, which polls this flag every frame.
            isPutPumpkin = true;
        }

        private void OnMouseDown() {
            if (isStirfryStart) {
                PlayStirFryAnimation();
            }
        }

        private void PlayStirFryAnimation() {
            pumpkinAnimator.SetBool(stirfryBoolHash, true);
        }

        private void StopStirFryAnimation() {
            pumpkinAnimator.SetBool(stirfryBoolHash, false);
        }
        /// <summary>
        /// 松开鼠标
        /// </summary>
        private void OnMouseUp() {
            // During the stir-fry the first test always fails, so every release stops the stir
            // animation and sends the pan back to startPosition. Afterwards, with detectRange 1, a
            // release 0.7 from detectPosition sets isInTargetRange, and a release 1.2 away sends
            // the pan back.
            if (!isStirfryStart && Vector2.Distance(transform.position, detectPosition) < detectRange) {
                isInTargetRange = true;
            } else {
                StopStirFryAnimation();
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
            transform.position = mousePosition;
        }

        /// <summary>设置可以拖动</summary>
        private void SetDragable(bool value) {
            collider.enabled = value;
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

        /// <summary>等待放南瓜</summary>
        private IEnumerator _WaitForPutPumpkin() {
            // Within this class only PutPumpkin sets the flag, so the flow stays here until it is
            // called.
            while (!isPutPumpkin) {
                yield return null;
            }
        }

        /// <summary>南瓜翻炒</summary>
        public IEnumerator _CookPumpkin() {
            // 炉子出现
            yield return furnace._Appear();
            // 锅出现
            yield return _Appear();
            // 放南瓜到锅中
            yield return _WaitForPutPumpkin();
            // 播放炒南瓜的音效
            AudioPlayer.GetInstance().PlayAudio(this, audioStirfry);
            // 锅拖动
            yield return _WaitForStirfry(10);
            // 播放加盐的音效
            AudioPlayer.GetInstance().PlayAudio(this, audioAddSalt);
            // 加一次盐
            yield return salt._AddToPot();
            // 播放从锅转碗的音效
            AudioPlayer.GetInstance().PlayAudio(this, audioAddToBowl);
            // 南瓜放入碗中
            yield return _PutPumpkinToBowl();
            // 锅消失
            yield return _Disappear();
            // 炉灶消失
            yield return furnace._Disappear();
        }

        /// <summary>等待翻炒</summary>
        private IEnumerator _WaitForStirfry(float time) {
            // Setting isStirfryStart lets OnMouseDown animate and lets Update carry the pieces
            // with the pan.
            SetDragable(true);
            isStirfryStart = true;
            float timer = 0;
            // Adds scaled frame time until the total reaches the limit. With time 10 at 60 frames
            // per second, this takes about 600 frames.
            while (timer < time) {
                timer += Time.deltaTime;
                yield return null;
            }
            // Disabling the collider stops further drag and mouse events on the pan.
            SetDragable(false);
            // Puts the pan back at startPosition in case it was still being held when the time ran
            // out; the stir-fry ends once it is back, so the pieces follow the way back too.
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving) {
                yield return null;
            }
            isStirfryStart = false;
        }

        /// <summary>把南瓜放到碗中</summary>
        private IEnumerator _PutPumpkinToBowl() {
            yield return pumpkinBowl._Appear();
            // Here isStirfryStart is false, so OnMouseUp runs the drop-zone test instead of always
            // sending the pan back.
            yield return _MoveToTargetPosition();
            yield return _PutPumpkinAnimation();
        }

        /// <summary>移动到targetPosition</summary>
        private IEnumerator _MoveToTargetPosition() {
            SetDragable(true);
            while (!isInTargetRange) {
                yield return null;
            }
            SetDragable(false);
            // Snapping to targetPosition puts the pan in the same pour spot wherever inside the
            // circle it was dropped.
            transform.position = targetPosition;
        }

        private IEnumerator _PutPumpkinAnimation() {
            // Starts the bowl's animation and sets the pan's Out bool together. It then waits
            // putPumpkinAnimationTime seconds before _CookPumpkin goes on.
            pumpkinBowl.AddPumpkinAnimation();
            pumpkinAnimator.SetBool(putPumpkinBoolHash, true);
            yield return new WaitForSeconds(putPumpkinAnimationTime);
        }

        private void UpdatePumpkinsPosition(Vector2 offset) {
            for (int i = 0; i < pumpkins.Length; i++) {
                pumpkins[i].UpdatePosition(offset);
            }
        }

        // Update is called once per frame
        void Update() {
            if (!isStirfryStart) {
                return;
            }
            if (lastPosition.Equals(Vector2.positiveInfinity)) {
                lastPosition = transform.position;
            } else {
                // The offset is this frame's movement. A pan at (1, 0) last frame and at (1.3,
                // 0.2) now moves each piece by (0.3, 0.2).
                UpdatePumpkinsPosition((Vector2)transform.position - lastPosition);
                lastPosition = transform.position;
            }
        }
    }
}
