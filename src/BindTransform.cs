/*
 * Keeps this object at a fixed world-space offset from bindTransform, measured once at Start and
 * reapplied every frame.
 */
using UnityEngine;

namespace privetia
{
    public class BindTransform : MonoBehaviour
    {
        public Transform bindTransform;
        
        private Vector3 offsetOfBindTransform;

        void Start()
        {
            offsetOfBindTransform = transform.position - bindTransform.position;
        }

        void Update()
        {
            transform.position = bindTransform.position + offsetOfBindTransform;
        }
    }
}
