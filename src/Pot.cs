/*
 * Controls the soup pot through the _MakeSoup coroutine, which awaits the furnace, cabbage, salt,
 * spoon and bowl coroutines in turn and plays a voice clip before several of the steps. The pot
 * flies in and out along a parabola via parabolicTo and returns to the position captured in Start.
 * In the pour step the player drags the pot. OnMouseUp sets isInTargetRange when the pot is
 * released inside detectRange of detectPosition, and that releases _MoveToBowl. Leaf and spoon
 * animations are started by animator triggers followed by fixed waits, not by reading animation
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class Pot : MonoBehaviour
    {
        public Animator animatorPot;
        public Animator animatorLeaf;
        public Animator animatorSpoon;
        public Furnace furnace;
        public CabbageForCook cabbage;
        public Salt salt;
        [Space]
        public Spoon spoon;
        public Bowl bowl;
        [Header("参数")]
        public IParabolicTo parabolicTo;
        public Collider2D collider;
        [Space]
        public GameObject[] leaves;
        public Vector2 startPosition;
        public Vector2 targetPosition;
        public Vector2 detectPosition;
        public float detectRange;
        public float addLeafAnimationTime;
        public float mixSoupAnimationTime;
        public float pourAnimationTime;
        public ParticleSystem effectSmoke;
        [Header("音频")]
        public AudioClip audioPourSoupToBowl;
        public AudioClip audioAppear;
        public AudioClip audioDisappear;
        public AudioClip audioPutCabbage;
        public AudioClip audioPutSalt;
        public AudioClip audioMixUp;
        public AudioClip audioToBowl;

        /// <summary>
        /// Animator parameter hashes are computed once, so SetTrigger and SetBool avoid a string
        /// lookup on each call.
        /// </summary>
        int addTriggerHash = Animator.StringToHash("Add");
        int mixTriggerHash = Animator.StringToHash("Mix");
        int pourBoolHash = Animator.StringToHash("Pour");
        /// <summary>
        /// World position captured in Start; _Disappear flies the pot back here.
        /// </summary>
        Vector2 orgPosition;
        /// <summary>
        /// Index of the next entry in leaves to activate. It only increases, so AddLeaf may be
        /// called at most leaves.Length times.
        /// </summary>
        int nextLeafIndex = 0;
        /// <summary>
        /// Set by OnMouseUp when the pot is dropped near detectPosition; _MoveToBowl polls it every
        /// frame.
        /// </summary>
        bool isInTargetRange = false;

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(detectPosition, detectRange);
            Gizmos.DrawSphere(targetPosition, 0.1f);
        }
        private void Start()
        {
            orgPosition = transform.position;
        }
        private void OnMouseUp()
        {
            // Drop test: with detectRange 1, a release 0.8 units from detectPosition counts as
            // inside, but exactly 1 does not, because the comparison is strict.
            if (Vector2.Distance(transform.position, detectPosition) < detectRange)
            {
                isInTargetRange = true;
            }
            else
            {
                // 回到原位
                parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
                AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            }

        }
        private void OnMouseDrag()
        {
            float orgZPosition = transform.position.z;
            // The screen point is converted to world space and cast through Vector2 to drop its z.
            // The current z is then restored, so dragging moves the pot only in x and y.
            var mousePosition = (Vector3)(Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = orgZPosition;
            transform.position = mousePosition;
        }
        public IEnumerator _MakeSoup()
        {
            // Each yield return waits for the nested coroutine to finish. So the furnace has
            // appeared before the pot flies in, and the bowl is shown only after mixing.
            yield return furnace._Appear();
            yield return _Appear();

            PlayEffectSmoke();
            AudioPlayer.GetInstance().PlayAudio(this, audioPutCabbage);
            yield return cabbage._ClipLeavesToPot();

            AudioPlayer.GetInstance().PlayAudio(this, audioPutSalt);
            yield return salt._AddToPot();

            AudioPlayer.GetInstance().PlayAudio(this, audioMixUp);
            yield return spoon._MixSoup();

            yield return bowl._Appear();

            AudioPlayer.GetInstance().PlayAudio(this, audioToBowl);
            yield return _MoveToBowl();
            yield return _PourToBowl();

            yield return _Disappear();
            yield return furnace._Disappear();
            yield return bowl._Disappear();
        }
        IEnumerator _Appear()
        {
            parabolicTo.ParabolicTo(startPosition, parabolicTo.time, parabolicTo.gravity);
            // Polls every frame until the parabolic move ends; the appear sound plays on landing.
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
            AudioPlayer.GetInstance().PlayAudio(this, audioAppear);
        }
        IEnumerator _Disappear()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioDisappear);
            parabolicTo.ParabolicTo(orgPosition, parabolicTo.time, parabolicTo.gravity);
            while (parabolicTo.IsMoving)
            {
                yield return null;
            }
        }
        public void AddLeaf()
        {
            StartCoroutine(_AddLeaf());
        }
        IEnumerator _AddLeaf()
        {
            yield return _WaitForAddLeafAnimation();
            ShowAddedLeaf();
        }
        IEnumerator _WaitForAddLeafAnimation()
        {
            animatorLeaf.SetTrigger(addTriggerHash);
            yield return new WaitForSeconds(addLeafAnimationTime);
        }
        void ShowAddedLeaf()
        {
            // Reveals leaves in array order, one per finished add-leaf animation.
            leaves[nextLeafIndex++].SetActive(true);
        }
        public IEnumerator _MixSoupAnimation()
        {
            animatorSpoon.SetTrigger(mixTriggerHash);
            yield return new WaitForSeconds(mixSoupAnimationTime);
        }
        IEnumerator _MoveToBowl()
        {
            // Enabling the collider lets OnMouseDrag and OnMouseUp fire. Once the drop lands in
            // range, the collider is disabled again and the pot snaps to targetPosition.
            SetInteractable(true);
            while (!isInTargetRange)
            {
                yield return null;
            }
            SetInteractable(false);
            transform.position = targetPosition;
        }
        IEnumerator _PourToBowl()
        {
            // The bowl's soup, the pour animation and the delayed pour sound all start together.
            // The wait of pourAnimationTime then holds the sequence before the pot leaves.
            bowl.AddSoup();
            animatorPot.SetBool(pourBoolHash, true);
            PlayAddSoupAudio();
            yield return new WaitForSeconds(pourAnimationTime);
        }
        void PlayAddSoupAudio()
        {
            // Plays once (time -1) after a 0.5 s delay at full volume.
            AudioPlayer.GetInstance().PlayAudio(this, audioPourSoupToBowl, -1f, 0.5f, 1f);
        }
        void SetInteractable(bool value)
        {
            collider.enabled = value;
        }

        void PlayEffectSmoke()
        {
            effectSmoke.Play();
        }
        void StopEffectSmoke()
        {
            effectSmoke.Stop();
        }
    } 
}
