/*
 * An electric clipper the player drags onto sheep. A press hides its shadow and raises its sorting
 * order; while held it follows the mouse and looks for a sheep body in range. A sheep that is in
 * Normal state, interactable and not on an event locks the clipper: if the heart is full, that
 * sheep and then every other sheep are shaved in turn, otherwise the sheep runs off. Either way
 * the clipper jumps back, and only the end of that jump unlocks it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    //电动推剪
    public class Shaving : MonoBehaviour
    {
        public SpriteRenderer spriteRenderer;
        public Animator animator;
        public IParabolicTo parabolicTo;
        public Rain rain;
        public Heart heart;
        public GameObject shadow;       //阴影
        public float shaveAnimationTime;   //理发的动画播放时间
        public float range;     //剃羊毛的范围
        public int normalSortingOrder;
        public int dragSortingOrder;
        public SheepInFence[] sheeps;
        public AudioClip audioPopBack;       //音效,弹回原来位置
        public AudioClip audioShave;        //音效，剃毛
        /// <summary>
        /// Makes drags count only when the press began while the clipper was usable.
        /// </summary>
        bool isMouseDown;

        Vector2 orgPosition;
        int triggerHash = Animator.StringToHash("Shave");
        bool interactable = true;     //能否互动
        static bool isTiped = false;

        // Start is called before the first frame update
        void Start()
        {
            orgPosition = transform.position;
            // The only place interactable is set back to true, so after a hit the clipper stays
            // locked until its jump back lands.
            parabolicTo.onMoveFinished.AddListener(OnParabolicCallBack);
        }

        private void OnParabolicCallBack()
        {
            interactable = true;
            spriteRenderer.sortingOrder = normalSortingOrder;
            shadow.SetActive(true);
        }

        private void OnMouseDown()
        {
            if (interactable)
            {
                isMouseDown = true;
                shadow.SetActive(false);
                spriteRenderer.sortingOrder = dragSortingOrder;
            }
        }

        //鼠标拖动剃子跟随
        private void OnMouseDrag()
        {
            if (interactable)
            {
                if(isMouseDown)
                {
                    //让剃刀跟随鼠标
                    float z = transform.position.z;
                    Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    mousePosition.z = z;
                    transform.position = mousePosition;

                    //进攻绵羊
                    SheepInFence sheep = FindInRangeSheep();
                    // All four checks must pass; a sheep parked in the house is locked and on an
                    // event, so it is passed over.
                    if (sheep != null && sheep.state == SheepInFence.State.Normal && sheep.Interactabel == true && sheep.IsOnEvent == false)
                    {
                        // Locked before either branch so the remaining drag frames do nothing.
                        interactable = false;
                        isMouseDown = false;
                        if (heart.IsMax)        //值满，可以剃羊毛
                            Shave(sheep);
                        else
                        {
                            // Heart not full: the sheep runs to a random point and the clipper
                            // jumps back.
                            sheep.RunTo(sheep.GetRandomPosition()); //运动到随机点
                            PopBack();
                        }
                    }
                }
            }
        }

        //鼠标抬起的时候，平抛运动到原来的位置
        private void OnMouseUp()
        {
            // After a hit interactable is false, so release does nothing here; the hit branch
            // handles the jump back.
            if(interactable)
            {
                if(isMouseDown)
                {
                    PopBack();
                    isMouseDown = false;
                }
            }
        }

        //找到在剃刀作用范围内的绵羊
        private SheepInFence FindInRangeSheep()
        {
            for (int i = 0; i < sheeps.Length; i++)
            {
                // Uses the sheep's body point, strict <, first match in array order.
                if(Vector2.Distance(sheeps[i].transformBody.position, transform.position) < range)
                {
                    return sheeps[i];
                }
            }

            return null;
        }

        //跳跃回原来的位置
        private void PopBack()
        {
            //播放弹回的声音
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            PlayAudioPopBack();
        }

        //剃羊毛
        private void Shave(SheepInFence sheep)
        {
            StartCoroutine(_Shave(sheep));
        }

        IEnumerator _Shave(SheepInFence sheep)
        {
            // The chosen sheep is shaved first.
            transform.position = sheep.transform.position;
            animator.SetTrigger(triggerHash);            //播放剃毛的动作
            sheep.BeShave();
            yield return new WaitForSeconds(shaveAnimationTime);

            //所有绵羊一起理毛
            for (int i = 0; i < sheeps.Length; i++)
            {
                // Reference comparison skips the sheep already shaved; the others are shaved
                // whatever their state, e.g. 3 sheep with shaveAnimationTime 1 means about 3
                // seconds before the jump back.
                if (sheeps[i] != sheep)
                {
                    transform.position = sheeps[i].transform.position;
                    animator.SetTrigger(triggerHash);            //播放剃毛的动作
                    sheeps[i].BeShave();
                    yield return new WaitForSeconds(shaveAnimationTime);
                }
            }

            //回到原位
            PopBack();
        }


        private void PlayAudioPopBack()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioPopBack);
        }

        private void PlayAudioShave()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioShave,-1,0,0.2f);
        }

        public void TipShave()
        {
            if (isTiped == true)
                return;
            // Set first, so the hint shows at most once for all clippers.
            isTiped = true;

            StartCoroutine(_TipShave());
        }

        IEnumerator _TipShave()
        {
            // Polls each frame so the hint waits until the rain is over.
            while(rain.IsRaining)
                yield return null;
            TipHand.GetInstance().TipSlideParabolic(gameObject, sheeps[0].transform.position, 2,-2,2);
        }
    }
}
