/*
 * Draggable fan that dries the current animal. Pressing opens it (sound, the animator's Work flag,
 * blow particles, wind zone) and raises its sorting. Releasing closes it and arcs it back home,
 * where the low-order object is restored. Each frame, the wind strength depends on whether the fan
 * is inside validRect. Only when the animal is ready, the wind is nonzero and the wind zone is
 * active does the fan remove water and foam and mark the animal as blown.
 */
using UnityEngine;

namespace privetia
{
    public class Fan : MonoBehaviour
    {
        public AnimalSelect animalSelect;
        public Animator animator;
        public IParabolicTo parabolicTo;
        public GameObject highOrdered;
        public GameObject lowOrdered;
        public ParticleSystem effectBlow;
        public WindZone windZone;
        public float windZoneMain;

        public Rect validRect;

        public float decreaseWaterRate;
        public float decreaseFoamRate;

        public AudioSource sourceOfBlow;

        private Vector2 orgPosition;
        private int workBoolHash = Animator.StringToHash("Work");
        private bool isTiping;

        void Start()
        {
            orgPosition = transform.position;

            parabolicTo.onMoveFinished.AddListener(SetLowSortingOrderEnable);
        }

        private void SetLowSortingOrderEnable()
        {
            lowOrdered.SetActive(true);
            highOrdered.SetActive(false);
        }

        private void SetHighSortingOrderEable()
        {
            lowOrdered.SetActive(false);
            highOrdered.SetActive(true);
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            // Draws validRect's four edges from its min and max corners, so the drying area is
            // visible in the editor when the fan is selected.
            Gizmos.DrawLine(validRect.min, validRect.min + new Vector2(validRect.width, 0));
            Gizmos.DrawLine(validRect.min, validRect.min + new Vector2(0, validRect.height));
            Gizmos.DrawLine(validRect.max, validRect.max - new Vector2(validRect.width, 0));
            Gizmos.DrawLine(validRect.max, validRect.max - new Vector2(0, validRect.height));
        }

        public void Open()
        {
            sourceOfBlow.Play();
            animator.SetBool(workBoolHash, true);
            effectBlow.Play();
            windZone.gameObject.SetActive(true);
        }

        public void Close()
        {
            sourceOfBlow.Pause();
            animator.SetBool(workBoolHash, false);
            effectBlow.Stop();
            windZone.gameObject.SetActive(false);
        }

        private void OnMouseDown()
        {
            Open();
            SetHighSortingOrderEable();

            if (isTiping)
            {
                TipHand.GetInstance().Stop();
                isTiping = false;
            }
        }

        private void OnMouseUp()
        {
            Close();
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
        }

        private void OnMouseDrag()
        {
            float z = transform.position.z;
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = z;
            transform.position = pos;
        }

        private void WindEnabled()
        {
            windZone.windMain = windZoneMain;
        }

        private void WindDisable()
        {
            windZone.windMain = 0;
        }

        private void Work()
        {
            // All three checks matter: outside validRect windMain is 0, and after release the wind
            // zone object is inactive. So the fan dries only while it is held inside the area.
            if (animalSelect.IsAnimalReady() && windZone.windMain != 0 && windZone.gameObject.activeInHierarchy)
            {
                // The rates are per second, and scaling by deltaTime makes drying independent of
                // frame rate. For example, a rate of 10 with 0.02 s frames removes 0.2 per frame.
                animalSelect.CurrentShowerAnimal.DecreaseWater(decreaseWaterRate * Time.deltaTime);
                animalSelect.CurrentShowerAnimal.DecreaseFoams(decreaseFoamRate * Time.deltaTime);
                animalSelect.CurrentShowerAnimal.Blowed = true;
            }
        }

        private void Update()
        {
            // Rect.Contains tests only x and y, so the fan's z plays no part.
            if (validRect.Contains(transform.position))
            {
                WindEnabled();
            }
            else
            {
                WindDisable();
            }

            Work();
        }

        public void Tip()
        {
            // Marks the hint as active so that the next press stops it.
            TipHand.GetInstance().TipClick(transform.position, 5, -1, 0, 0);
            isTiping = true;
        }
    }
}
