using UnityEngine;

namespace privetia
{
    /// <summary>
    /// A dirty wool on the plate; dragged into the wash machine it is washed and shows on the
    /// clean plate, and the last one sends the dirty plate away.
    /// </summary>
    public class Wool : WoolForDrag
    {
        public PlateOfDirtyWool plateOfDirtyWool;
        public PlateOfWashedWools plateOfWashedWools;

        private bool isWashed;
        public bool IsWashed { get { return isWashed; } }

        protected override void PutIn()
        {
            isWashed = true;
            gameObject.SetActive(false);
            plateOfWashedWools.AddOneCleanWool();
            // The wools lie on the dirty plate, so it is empty when none of them is active.
            if (plateOfDirtyWool.GetComponentsInChildren<Wool>().Length == 0)
            {
                plateOfDirtyWool.Disappear();
            }
        }
    }
}
