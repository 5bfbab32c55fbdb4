/*
 * A broom the player drags to clean droppings. While the broom is held, every drag frame it
 * follows the mouse and checks the main dropping and its derived droppings for one that is active
 * and in range. On a hit, a coroutine snaps the broom onto the dropping, clears it, plays the
 * "Get" trigger, waits, sends a flying heart from the dropping's owner, then jumps the broom back.
 * Releasing the mouse also jumps it back to the position recorded in Start. The interactable flag
 * blocks both handlers while a cleanup runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class Broom : MonoBehaviour
    {
        public Animator animator;
        public IParabolicTo parabolicTo;
        public FlyHeart flyHeart;

        public Shit shit;
        public float getShitAnimationTime;
        /// <summary>
        /// Compared with Vector2.Distance using strict &lt;, so a dropping exactly at this distance
        /// is not picked.
        /// </summary>
        public float range; //处理便便的范围

        int trigerHash = Animator.StringToHash("Get");    //打扫的动画
        Vector2 orgPosition;   //扫把动画初始位置
        /// <summary>
        /// False from the start of _GetShit until just after its PopBack call.
        /// </summary>
        bool interactable = true;    //能否互动
        /// <summary>
        /// Static, so it is shared by every Broom; nothing shown resets it, so once any broom has
        /// shown the hint, TipCleanShit does nothing on all of them.
        /// </summary>
        static bool isTiped = false;    //有没有提示过

        public AudioClip audioPopBack;
        public AudioClip audioSweep;

        // Start is called before the first frame update
        void Start()
        {
            // Stored as a Vector2, so PopBack aims only at x and y of the starting point.
            orgPosition = transform.position;
        }

        private void OnMouseDrag()
        {
            if (interactable)
            {
                //让扫把跟随鼠标
                float z = transform.position.z;
                Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Keeps the broom's own z, since ScreenToWorldPoint returns a z taken from the
                // camera.
                mousePosition.z = z;
                transform.position = mousePosition;

                //查找范围内的便便
                Shit shit = FindInRangeShit();
                if (shit != null)
                {
                    // The coroutine runs synchronously up to its first yield, so interactable is
                    // already false when this returns and later drag frames skip the search.
                    GetShit(shit);
                }
            }
        }

        //鼠标抬起的时候，平抛运动到原来的位置
        private void OnMouseUp()
        {
            // During a cleanup this is skipped; the coroutine does its own PopBack.
            if(interactable)
                PopBack();
        }


        //找到在扫把作用范围内的便便
        private Shit FindInRangeShit()
        {
            //找到母鸡排泄的
            if(Vector2.Distance(shit.transform.position, transform.position) < range && shit.gameObject.activeSelf)            
            {
                // The main dropping wins over derived ones when both are in range.
                return shit;
            }
            else
            {
                //找到衍生出来的
                for (int i = 0; i < shit.Shits.Count; i++)
                {
                    // Derived droppings are scanned in list order and the first active one in
                    // range is returned, e.g. with range 1, one at distance 0.8 is taken even if a
                    // later one is at 0.2.
                    if (Vector2.Distance(shit.Shits[i].transform.position, transform.position) < range && shit.Shits[i].gameObject.activeSelf)
                    {
                        return shit.Shits[i];
                    }
                }

                // Null when nothing active is in range, and the drag handler then does nothing
                // more.
                return null;
            }
        }

        //清理便便
        public void GetShit(Shit shitTarget)
        {
            StartCoroutine(_GetShit(shitTarget));
        }

        IEnumerator _GetShit(Shit shitTarget)
        {
            interactable = false;
            // Snaps onto the target so the sweep animation plays over it.
            transform.position = shitTarget.transform.position;
            shitTarget.Clear();
            animator.SetTrigger(trigerHash);            //播放扫地的动作
            // After the wait, a heart worth 10 flies from the dropping owner's position.
            yield return new WaitForSeconds(getShitAnimationTime);

            //飞出爱心到主人位置
            flyHeart.FlyToHeart(shitTarget.CurrentOwner.transform.position,10);

            //回到原位
            PopBack();
            // Re-enabled as soon as the jump back starts, without waiting for it to land.
            interactable = true;
        }

        //跳跃回原来的位置
        private void PopBack()
        {
            // Reuses the mover's own configured time and gravity.
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            PlayAudioPopBack();
        }

        //播放弹回去的声音
        private void PlayAudioPopBack()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopBack, -1);
        }


        private void PlayAudioSweep()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioSweep,-1);       //播放扫地声音
        }

         /// <summary>
        /// 使用扫把去清理排泄物
        /// </summary>
        /// <param name="shitPosition"></param>
        public void TipCleanShit(Vector2 shitPosition)
        {
            if (isTiped == true)
                return;
            // Set before showing the hint, so the hint shows at most once for all brooms.
            isTiped = true;

            TipHand.GetInstance().TipSlideParabolic(gameObject,shitPosition, 1.5f, -2f,2);
        }
    }
}
