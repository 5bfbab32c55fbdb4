/*
 * Asset holding escort positions as offsets from the boss crow's start position.
 */
using UnityEngine;


namespace privetia
{
    [CreateAssetMenu(fileName = "New Armada", menuName = "CrowArmada/CreateNew")]
    public class CrowsArmadaData : ScriptableObject
    {
        public Vector2[] crowsPositionOffsets;
    }

}
