/*
 * Keeps this object pinned to transformTarget's position, snapping there on enable and then
 * copying it every frame.
 */
using UnityEngine;

namespace privetia
{
    public class FollowTransform : MonoBehaviour
    {
        public Transform transformTarget;
        void OnEnable()
        {
            transform.position = transformTarget.position;
        }
        private void Update()
        {
            transform.position = transformTarget.position;
        }
    }

}
