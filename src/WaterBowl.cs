/*
 * Holds the bowl's water level and runs a sheep's trip to drink from it. AddWater fills the bowl.
 * Each DrinkedWater steps the level from Full to Half to Empty and triggers the drink animation.
 * Drink marks the sheep busy, walks it to the next drink point in rotation and turns it. It then
 * either lets the sheep drink and lowers the level, or shows a one-time kettle hint and sends it
 * back to idling.
 */
namespace privetia
{
    using System;
    using System.Collections;
    using UnityEngine;

    public class WaterBowl : MonoBehaviour
    {
        public enum State
        {
            Empty,
            Full,
            Half,
        }

        public Animator animator;
        public Transform[] transformsDrink;

        public SheepInFence.Direction[] drinkDirections;

        private int addTriggerHash = Animator.StringToHash("Add");
        private int drinkTriggerHash = Animator.StringToHash("Drink");

        //NOTE:初始状态为空
        private State waterLevel;
        public State WaterLevel
        {
            get
            {
                return waterLevel;
            }
        }

        public FlyHeart flyHeart;
        public Waterkettle waterKettle;

        /// <summary>
        /// Advanced and wrapped after each trip, so successive trips cycle through transformsDrink.
        /// </summary>
        private int transformIndex;

        /// <summary>
        /// 加水
        /// </summary>
        public void AddWater()
        {
            if (waterLevel == State.Full) return;

            waterLevel = State.Full;
            animator.SetTrigger(addTriggerHash);
        }

        /// <summary>
        /// 绵羊喝水 减水
        /// </summary>
        public void DrinkedWater()
        {
            //没水不能喝
            switch (waterLevel)
            {
                case State.Empty:
                    return;
                case State.Full:
                    waterLevel = State.Half;
                    break;
                case State.Half:
                    waterLevel = State.Empty;
                    break;
            }
            animator.SetTrigger(drinkTriggerHash);
        }

        public void Drink(SheepInFence sheep)
        {
            StartCoroutine(_Drink(sheep));
        }
        private IEnumerator _Drink(SheepInFence sheep)
        {
            sheep.IsOnEvent = true;
            sheep.Interactabel = false;

            // The index is copied before it advances, so the facing set below matches the chosen
            // point; drinkDirections must be at least as long as transformsDrink.
            int index = this.transformIndex;
            Vector2 drinkPosition = transformsDrink[index].position;
            sheep.WalkTo(drinkPosition);
            transformIndex = (transformIndex + 1) % transformsDrink.Length;


            while (((Vector2)sheep.transform.position) != drinkPosition) yield return null;
            sheep.SetDirection(drinkDirections[index]);

            if (waterLevel != WaterBowl.State.Empty)
            {
                flyHeart.FlyToHeart(sheep.transform.position, 10);
                sheep.Drink();
                DrinkedWater();
                sheep.ResetDrinkTimer();
                yield return new WaitForSeconds(2);
            }
            else
            {
                TipAddWater();
                sheep.Idle.Invoke();
            }

            sheep.Interactabel = true;
            sheep.IsOnEvent = false;
        }

        /// <summary>
        /// Static, so it is shared by all bowls and is not reset here; the hint shows once.
        /// </summary>
        private static bool isTiped = false;
        private void TipAddWater()
        {
            if (isTiped) return;
            isTiped = true;
            TipHand.GetInstance().TipSlideParabolic(waterKettle.gameObject, transform.position, 2, -2, 2);
        }
    }
}
