/*
 * A selectable item in a pairing game that drives AnimalConnect's first and second targets from
 * pointer events. A press on an unconnected item picks it as the first target, unpicks it if it
 * already is the first, or otherwise makes it the second. While a first target exists, entering an
 * item proposes it as the second and leaving clears that proposal. Animator states show the
 * normal, selected and connected looks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace privetia
{
    public class ConnectItem : MonoBehaviour
        , IPointerDownHandler
        , IPointerEnterHandler
        , IPointerExitHandler
    {
        public enum Type : int
        {
            This = 0,
            That = 1
        }

        public Type type;
        public Animator animator;
        public AnimalConnect animalConnect;
        public ConnectItem targetConnectItem;
        public Transform connectPoint;
        
        public AudioClip audioAnimal;

        private bool isConnected;

        /// <summary>
        /// Full layer-qualified state paths, hashed once per instance and passed to Animator.Play.
        /// </summary>
        private int normalStateHash = Animator.StringToHash("Base Layer.None");
        private int connectStateHash = Animator.StringToHash("Base Layer.ConnectItem_Connect");
        private int selectStateHash = Animator.StringToHash("Base Layer.ConnectItem_Select");

        public bool IsConnected
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Connected items ignore presses, so a finished pair cannot be selected again.
            if (!isConnected)
            {
                // Select is played first; in the unpick branch below, the normal state at once
                // replaces it.
                PlaySelectedAnimation();

                if (animalConnect.ConnectTargetFirst == this)
                {
                    animalConnect.ConnectTargetFirst = null;
                    PlayNormalAnimation();
                }
                else if (animalConnect.ConnectTargetFirst != null)
                {
                    animalConnect.ConnectTargetSecond = this;
                }
                else
                {
                    animalConnect.ConnectTargetFirst = this;
                }
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (!isConnected && animalConnect.ConnectTargetFirst != null)
            {
                animalConnect.ConnectTargetSecond = this;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!isConnected && animalConnect.ConnectTargetFirst != null)
            {
                // Leaving any unconnected item clears the proposed second target, even if that
                // target was a different item.
                animalConnect.ConnectTargetSecond = null;

                if (animalConnect.ConnectTargetFirst != this)
                {
                    animalConnect.CurrentExitItem = this;
                }
            }
        }

        public void PlayConnectedAnimation()
        {
            animator.Play(connectStateHash);
        }

        public void PlaySelectedAnimation()
        {
            animator.Play(selectStateHash);
        }

        public void PlayNormalAnimation()
        {
            animator.Play(normalStateHash);
        }
    }
}
