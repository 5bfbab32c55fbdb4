/*
 * Keeps one looping background-music player alive across scene loads. A BGM placed in a scene
 * registers itself in Awake if none is registered yet, and plays its clip if it has one.
 * GetInstance builds a bare "BGM" object with its own AudioSource when no instance exists, so Stop
 * can be called from anywhere.
 */
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public class BGM : MonoBehaviour
    {
        /// <summary>
        /// 背景音频
        /// </summary>
        public AudioClip audioBGM;
        /// <summary>
        /// 背景音组件
        /// </summary>
        public AudioSource audioSource;

        private BGM()
        {
        }

        /// <summary>
        /// 获取 BGM 实例 里面含有 Play 和 Stop 方法
        /// </summary>
        private static BGM GetInstance()
        {
            // AddComponent runs Awake at once, which already sets _instance to the new component.
            // The AudioSource is attached only after that.
            if (_instance == null)
            {
                GameObject go = new GameObject("BGM");
                _instance = go.AddComponent<BGM>();
                _instance.audioSource = go.AddComponent<AudioSource>();
                DontDestroyOnLoad(_instance);
            }
            return _instance;
        }

        /// <summary>
        /// 播放一段背景音乐 循环
        /// </summary>
        private static void Play(AudioClip audio)
        {
            BGM bgm = GetInstance();
            bgm.audioSource.clip = audio;
            bgm.audioSource.loop = true;
            bgm.audioSource.Play();
        }

        /// <summary>
        /// 停止背景音乐
        /// </summary>
        public static void Stop()
        {
            BGM bgm = GetInstance();
            bgm.audioSource.Stop();
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
                DontDestroyOnLoad(this);
            }
            // This runs even when another instance is already registered, so a BGM in a newly
            // loaded scene swaps the clip on the registered player.
            if (audioBGM != null)
            {
                Play(audioBGM);
            }
        }

        private static BGM _instance = null;
    }
}
