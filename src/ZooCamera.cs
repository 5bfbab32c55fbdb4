/*
 * Pushes the camera right so it stays at least minOffsetX ahead of the dog; it never moves back
 * left.
 */
using UnityEngine;

namespace privetia {
	public class ZooCamera : MonoBehaviour {
		public Transform transformDog;
		public float minOffsetX;

		void LateUpdate() {
			if(transform.position.x - transformDog.position.x < minOffsetX) {
				transform.position = new Vector3(transformDog.position.x + minOffsetX, transform.position.y, transform.position.z);
			}
		}
	}
}
