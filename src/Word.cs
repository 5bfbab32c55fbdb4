using UnityEngine;

namespace privetia
{
    /// <summary>
    /// 汉字数据 (为汉语拼音做准备)
    /// </summary>
    [CreateAssetMenu(fileName = "New Word", menuName = "Word/Create New")]
    public class Word : ScriptableObject
    {
        /// <summary>
        /// 词汇
        /// </summary>
        public string word;
        /// <summary>
        /// 精灵
        /// </summary>
        public Sprite sprite;
        /// <summary>
        /// 词汇朗读
        /// </summary>
        public AudioClip audioWord;
    }
}
