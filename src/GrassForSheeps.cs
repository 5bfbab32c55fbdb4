/*
 * Grass the player holds near sheep. Each frame Update looks for the first sheep whose eating
 * point is within feedRange; if found, the grass hides itself and that sheep eats. In the editor,
 * selecting the object draws the feed range around each sheep's eating point.
 */
using UnityEngine;
namespace privetia
{
    //草
    public class GrassForSheeps : MonoBehaviour
    {
        public SheepInFence[] sheeps;       //所有的绵羊
        public float feedRange;     //喂食范围

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            for (int i = 0; i < sheeps.Length; i++)
            {
                Gizmos.DrawWireSphere(sheeps[i].transformEat.position, feedRange);
            }
        }

        public SheepInFence FindInRangeSheep()
        {
            for (int i = 0; i < sheeps.Length; i++)
            {
                // Strict < and array order decide which sheep eats when several are close.
                if (Vector2.Distance(sheeps[i].transformEat.position, transform.position) < feedRange)
                {
                    return sheeps[i];
                }
            }

            return null;
        }

        private void Update()
        {
            SheepInFence sheep = FindInRangeSheep();
            if (sheep != null)
            {
                // Deactivating stops Update, so one activation feeds at most one sheep.
                gameObject.SetActive(false);
                sheep.EatGrass();
            }
        }
    }
}
