using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// Arrows that have flown are kept switched off and handed out again, the last one back first,
    /// before new ones are made under the pool.
    /// </summary>
    public class ArrowPool : MonoBehaviour
    {
        public Arrow arrowPrefab;
        public List<Arrow> arrows = new List<Arrow>();

        public Arrow Get()
        {
            if (arrows.Count == 0)
            {
                return Instantiate(arrowPrefab, transform);
            }
            var arrow = arrows[arrows.Count - 1];
            arrows.RemoveAt(arrows.Count - 1);
            arrow.gameObject.SetActive(true);
            return arrow;
        }

        public void Throw(Arrow arrow)
        {
            arrow.gameObject.SetActive(false);
            arrows.Add(arrow);
        }
    }
}
