/*
 * Recycles a ring of background pieces: whenever the camera passes the current piece's x, the next
 * piece in turn moves one length to its right. With a length of 20 and the current piece at 0, the
 * next piece goes to 20.
 */
using UnityEngine;

namespace privetia {
	public class ScrollBackground : MonoBehaviour {
		public Camera relativeCamera;
		public float singleBackgroundLength;
		public GameObject[] backgrounds;
		[SerializeField]
		private GameObject currentBackground;
		private int nextBackgroundIndex;

		public void SetNextBackground() {
			Vector3 offset = new Vector3(singleBackgroundLength, 0, 0);
			backgrounds[nextBackgroundIndex].transform.position = currentBackground.transform.position + offset;
			currentBackground = backgrounds[nextBackgroundIndex];
			nextBackgroundIndex = (nextBackgroundIndex + 1) % backgrounds.Length;
		}

		// Update is called once per frame
		void Update () {
			if(relativeCamera.transform.position.x > currentBackground.transform.position.x) {
				SetNextBackground();
			}
		}
	}
}
