/*
 * A shelter for sheep during rain. Start subscribes to each sheep's drag event and to the rain's
 * stop event. A sheep dropped near the entrance while it rains is parked at the next slot, locked,
 * turned, rescaled and stood still, and a heart worth 10 flies from it. When the rain stops, every
 * locked sheep in the list walks to a random point, is unlocked and removed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class House : MonoBehaviour
    {
        public SheepInFence[] sheeps;       
        public Transform transformHouseCenter;      //房子入口中心
        public Transform[] transformsInHouse;       //在房子里面的位置
        public Rain rain;                           //小雨，停的时候释放绵羊
        public FlyHeart flyHeart;
        public float range;
        public Vector3 inHouseScale;
        public AudioClip audioSet;              //音频,放进屋子的时候

        /// <summary>
        /// Static, so the drag hint shows once for all houses.
        /// </summary>
        static bool isTiped = false;        //提示

        /// <summary>
        /// Wraps by modulo: with 3 slots, sheep go to 0, 1, 2, then 0 again.
        /// </summary>
        int unusedPositionIndex;
        List<SheepInFence> sheepsInHouse = new List<SheepInFence>();

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transformHouseCenter.position, range);
        }

        private void Start()
        {
            for (int i = 0; i < sheeps.Length; i++)
            {
                sheeps[i].onSheepDrag.AddListener(IfSetSheepToHouse);
            }

            rain.onRainStop.AddListener(ReleaseSheeps);
        }

        //如果在下雨的时候放进屋子里面
        private void IfSetSheepToHouse(SheepInFence sheep)
        {
            // Drags while it is dry are ignored.
            if (rain.IsRaining == false)
                return;

            // Strict < against the entrance centre.
            if (Vector2.Distance(sheep.transform.position,transformHouseCenter.position) < range)
            {
                SetSheepToHouse(sheep);
            }
        }

        //将羊放入房子中
        private void SetSheepToHouse(SheepInFence sheep)
        {
            sheepsInHouse.Add(sheep);
            // Interactabel false is also what ReleaseSheeps looks for, and the shaver skips sheep
            // that are locked or on an event.
            sheep.Interactabel = false;
            sheep.IsOnEvent = true;
            sheep.transform.position = transformsInHouse[unusedPositionIndex].position;
            unusedPositionIndex = (unusedPositionIndex + 1) % transformsInHouse.Length;
            sheep.SetDirection(SheepInFence.Direction.Right);       //朝右
            sheep.scaleTo.ScaleTo(inHouseScale, 0.2f);
            sheep.Stand();

            //从羊的位置飞出爱心到主人位置
            flyHeart.FlyToHeart(sheep.transform.position , 10);

            AudioPlayer.GetInstance().PlayAudio(this, audioSet);
        }

        //释放下雨的羊
        private void ReleaseSheeps()
        {
            // Walks backwards because RemoveAt shifts the later elements down.
            for (int i = sheepsInHouse.Count - 1; i > -1; i--)
            {
                if(sheepsInHouse[i].Interactabel == false)
                {
                    sheepsInHouse[i].WalkTo(sheepsInHouse[i].GetRandomPosition());
                    // Scales the sheep to (-1, 1, 1) over 0.2 seconds as it leaves.
                    sheepsInHouse[i].scaleTo.ScaleTo(new Vector3(-1, 1, 1), 0.2f);
                    sheepsInHouse[i].Interactabel = true;
                    sheepsInHouse[i].IsOnEvent = false;
                    sheepsInHouse.RemoveAt(i);
                }
            }
        }

        //提示将羊拖入房子里
        public void TipDragSheepToHouse()
        {
            if (isTiped)
                return;
            // Set first, so the hint shows at most once.
            isTiped = true;

            TipHand.GetInstance().TipSlideParabolic(sheeps[0].gameObject, transformHouseCenter.position, 2f, -2f,2,2,1);
        }
    }
}
