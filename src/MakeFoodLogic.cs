/*
 * Drives the whole cooking scene as one coroutine started from Start. Each step yields on another
 * object's coroutine, so it runs only after the previous step has finished, including steps that
 * wait for player input. After the last voice line and a one-second pause, the scene named
 * nextSceneName is loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace privetia {
    /// <summary>
    /// 做饭总流程
    /// </summary>
    public class MakeFoodLogic : MonoBehaviour {
        // 字板
        public WordPanel wordPanel;
        // 米机
        public RiceMachine riceMachine;
        // 做菜的煎盘
        public Cooker cooker;
        // 汤锅
        public Pot pot;
        // 要做菜的南瓜
        public PumpkinForCook pumpkinForCook;
        // 锅
        public Pan pan;
        // 显示字板内容：白米糖水
        public WordPanel.Words wordsMiLi;
        // 语音小米熟了的音效
        public AudioClip audioWheatToRise;
        // 语音，大米小南瓜熬汤完成
        public AudioClip audioSoupOk;
        // 语音，南瓜熟了
        public AudioClip audioPumpkinOK;
        // 跳转场景名称
        public string nextSceneName;

        // Start is called before the first frame update
        void Start() {
            StartCoroutine(_Play());
        }

        /// <summary>播放大米糖水流程</summary>
        private IEnumerator _Play() {
            // 米机把米放进烤箱并烤熟
            yield return riceMachine._Work();
            // 播放小米，语音：小米熟了
            yield return _PlayVoice(audioWheatToRise);
            // 字板显示“白米糖水”
            yield return wordPanel._Show(wordsMiLi);
            // 将大米和白开水放到锅中并且开始煎烤
            yield return cooker._Work();
            // 小米锅变白
            yield return pot._MakeSoup();
            // 语音：大米小南瓜熬汤完成
            yield return _PlayVoice(audioSoupOk);
            // 把南瓜放到锅上，并且切块
            yield return pumpkinForCook._MakeClips();
            // 南瓜切块入锅炒熟
            yield return pan._CookPumpkin();
            // 语音：南瓜熟了
            yield return _PlayVoice(audioPumpkinOK);
            // 停顿一会儿
            yield return new WaitForSeconds(1);
            // 做饭结束跳转场景
            SceneManager.LoadScene(nextSceneName);
        }

        /// <summary>播放音效并且等待结束</summary>
        private IEnumerator _PlayVoice(AudioClip audio) {
            // Waits the clip's full length in scaled time, so a 2.5-second clip holds the sequence
            // for 2.5 seconds. The clip must not be null, because its length is read.
            AudioPlayer.GetInstance().PlayAudio(this, audio);
            yield return new WaitForSeconds(audio.length);
        }
    }
}
