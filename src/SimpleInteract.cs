/*
 * Fires an animator trigger when the object is clicked. The trigger name is hashed once in Start,
 * so each click uses the cached hash.
 */
using UnityEngine;

namespace privetia
{
    public class SimpleInteract : MonoBehaviour
    {
        private int trigerHash;

        public string trigerName;
        public Animator animator;
        public AudioClip audioEffect;
    
        void Start()
        {
            trigerHash = Animator.StringToHash(trigerName);
        }

        void OnMouseDown()
        {
            animator.SetTrigger(trigerHash);
        }

        private void PlayAudioEffect()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioEffect);
        }
    }
}
