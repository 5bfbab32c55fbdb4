using UnityEngine;

namespace privetia {
    /// <summary>
    /// 刀
    /// </summary>
    public class Knife : MonoBehaviour {
        // 抛物线
        public IParabolicTo parabolicTo;
        // 特效
        public GameObject cutEffect;

        private Vector2 orgPosition;
        private bool isPicked;
        /// <summary>
        /// Update still runs while this is off; it only returns early.
        /// </summary>
        private bool isEnabled;

        public bool IsPicked {
            get { return isPicked; }
        }

        // Start is called before the first frame update
        void Start() {
            orgPosition = transform.position;
        }

        public void ShowEffect(Vector2 position, Vector2 sliceVector) {
            GameObject go = GameObject.Instantiate(cutEffect);
            go.transform.position = position;
            // Turns the effect so its up axis follows the slice direction, around the view axis.
            go.transform.rotation = Quaternion.LookRotation(Vector3.forward, sliceVector);
        }

        /// <summary>刀被拿起来</summary>
        private void GetKnife() {
            isPicked = true;
        }

        public void Enable(bool value) {
            isEnabled = value;
            // Turning the knife off also drops it and sends it back to its start position.
            if (!value) {
                ResetKnife();
            }
        }

        /// <summary>重置，刀消失</summary>
        private void ResetKnife() {
            isPicked = false;
            transform.position = orgPosition;
        }

        // Update is called once per frame
        void Update() {
            if (!isEnabled) {
                return;
            }
            // Any left-button press anywhere picks up the knife, not only a click on it.
            if (Input.GetMouseButtonDown(0)) {
                GetKnife();
            }

            if (Input.GetMouseButtonUp(0)) {
                ResetKnife();
            }

            if (isPicked) {
                // Only x and y follow the pointer; the cast drops the camera's z, so z becomes 0.
                transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
    }
}
