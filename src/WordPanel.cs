/*
 * Displays a two-character word card. It fills three images from a Words entry, animates the panel
 * in, and plays the word reading and a show sound through AudioPlayer. It then waits for the close
 * button, plays a close sound and animates the panel out. Show starts this as a detached
 * coroutine, while a caller that must wait can yield _Show, which also includes a one-second tail
 * after the panel closes. ReplayWordAudio plays the reading of the word last shown again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

namespace privetia
{
    /// <summary>
    /// 词语口语显示面板
    /// </summary>
    public class WordPanel : MonoBehaviour
    {
        /// <summary>
        /// Hashed once so that each SetBool call skips the string lookup.
        /// </summary>
        private int showHash = Animator.StringToHash("Show");

        [System.Serializable]
        public class Words
        {
            /// <summary>
            /// 学的词
            /// </summary>
            public Word wordFirst;
            /// <summary>
            /// 学的词 
            /// </summary>
            public Word wordSecond;
            /// <summary>
            /// 汉语拼音
            /// </summary>
            public Sprite spritePinyin;
            /// <summary>
            /// 整个词朗读
            /// </summary>
            public AudioClip audioWords;

        }

        /// <summary>
        /// 面板动画组件
        /// </summary>
        public Animator animator;

        /// <summary>
        /// 第一个字图片
        /// </summary>
        public Image imageWordFirst;
        /// <summary>
        /// 第二个字图片
        /// </summary>
        public Image imageWordSecond;
        /// <summary>
        /// 拼音图片
        /// </summary>
        public Image imagePinyin;

        /// <summary>
        /// 显示面板时发出声音
        /// </summary>
        public AudioClip audioShow;
        /// <summary>
        /// 关闭面板时发出声音
        /// </summary>
        public AudioClip audioClose;

        private AudioClip currentAudioWords;
        private bool isCloseButtonClick;

        /// <summary>
        /// 显示当前要显示的词汇信息
        /// </summary>
        /// <param name="words">学的词汇信息</param>
        public void Show(Words words)
        {
            StartCoroutine(_Show(words));
        }

        public IEnumerator _Show(Words words)
        {
            currentAudioWords = words.audioWords;

            // Cleared before waiting so that a close click on the previous card does not dismiss
            // this one at once.
            isCloseButtonClick = false;

            imageWordFirst.sprite = words.wordFirst.sprite;
            imageWordSecond.sprite = words.wordSecond.sprite;
            imagePinyin.sprite = words.spritePinyin;

            // Each image takes its sprite's pixel size, so the layout follows the artwork rather
            // than the rect set in the editor.
            imageWordFirst.SetNativeSize();
            imageWordSecond.SetNativeSize();
            imagePinyin.SetNativeSize();

            animator.SetBool(showHash, true);
            AudioPlayer.GetInstance().PlayAudio(this, words.audioWords, -1, 1, 1);
            AudioPlayer.GetInstance().PlayAudio(this, audioShow, -1, 0, 1);

            yield return _WaitfForClickOnCloseButton();
            AudioPlayer.GetInstance().PlayAudio(this, audioClose, -1, 0.5f, 1);
            animator.SetBool(showHash, false);

            // Callers that yield _Show resume one second after the Show flag is cleared.
            yield return new WaitForSeconds(1);
        }

        private IEnumerator _WaitfForClickOnCloseButton()
        {
            // Polls once per frame. OnCloseButtonDown is the only code here that sets the flag.
            while (!isCloseButtonClick)
            {
                yield return null;
            }
        }

        public void OnCloseButtonDown()
        {
            isCloseButtonClick = true;
        }

        public void ReplayWordAudio()
        {
            // Stops this panel's audio through AudioPlayer before playing the reading again.
            // Before any Show, currentAudioWords is still null.
            AudioPlayer.GetInstance().StopAudio(this);
            AudioPlayer.GetInstance().PlayAudio(this, currentAudioWords, -1, 0, 1);
        }
    }
}
