/*
 * Layers two sheep by height every frame. The one lower on screen (smaller y) gets sortingOrder +
 * 1 and so draws in front. When y is equal, sheep B gets the higher order.
 */
namespace privetia
{
    using UnityEngine;

    /// <summary>
    /// 根据两只绵羊的高度设置渲染次序
    /// </summary>
    public class SheepsSorting : MonoBehaviour
    {
        public SheepInFence sheepA;
        public SheepInFence sheepB;

        public int sortingOrder;

        void ChangeOrder()
        {
            if (sheepA.transform.position.y < sheepB.transform.position.y)
            {
                sheepA.SortingOrder = sortingOrder + 1;
                sheepB.SortingOrder = sortingOrder;
            }
            else
            {
                sheepA.SortingOrder = sortingOrder;
                sheepB.SortingOrder = sortingOrder + 1;
            }
        }

        private void Update()
        {
            ChangeOrder();
        }
    }
}
