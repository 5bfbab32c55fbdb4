using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// 播放音效 每个声音属于一个 owner，StopAudio 停止该 owner 的全部声音
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        /// <summary>
        /// One AudioSource on this object; owner is only a key, so a voice plays on while its
        /// owner is inactive.
        /// </summary>
        private class Voice
        {
            public Component owner;
            public AudioSource source;
            public IEnumerator timer;
        }

        private readonly List<Voice> voices = new List<Voice>();

        private static AudioPlayer _instance = null;

        private AudioPlayer()
        {
        }

        /// <summary>
        /// 获取 AudioPlayer 实例 没有时自己创建，切换场景时保留
        /// </summary>
        public static AudioPlayer GetInstance()
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("AudioPlayer");
                _instance = go.AddComponent<AudioPlayer>();
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }

        /// <summary>
        /// 播放一段音频
        /// </summary>
        /// <param name="owner">声音的主人，StopAudio 用它停止声音</param>
        /// <param name="clip">音频，为空时不播放</param>
        /// <param name="time">-1 播放一次；大于0 循环播放 time 秒</param>
        /// <param name="delay">开始前延迟（秒）</param>
        /// <param name="volume">音量 0..1</param>
        public void PlayAudio(Component owner, AudioClip clip, float time = -1f, float delay = 0f, float volume = 1f)
        {
            if (clip == null) return;
            Voice voice = GetFreeVoice();
            voice.owner = owner;
            voice.source.clip = clip;
            voice.source.volume = volume;
            voice.source.loop = time > 0;
            voice.timer = _Play(voice, time > 0 ? time : clip.length, delay);
            StartCoroutine(voice.timer);
        }

        /// <summary>
        /// 停止 owner 的全部声音，包括还在延迟中的
        /// </summary>
        public void StopAudio(Component owner)
        {
            foreach (Voice voice in voices)
            {
                if (voice.timer != null && ReferenceEquals(voice.owner, owner))
                {
                    StopCoroutine(voice.timer);
                    Release(voice);
                }
            }
        }

        private IEnumerator _Play(Voice voice, float time, float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }
            voice.source.Play();
            yield return new WaitForSeconds(time);
            Release(voice);
        }

        private void Release(Voice voice)
        {
            voice.source.Stop();
            voice.owner = null;
            voice.timer = null;
        }

        private Voice GetFreeVoice()
        {
            foreach (Voice voice in voices)
            {
                if (voice.timer == null) return voice;
            }
            Voice added = new Voice { source = gameObject.AddComponent<AudioSource>() };
            voices.Add(added);
            return added;
        }
    }
}
