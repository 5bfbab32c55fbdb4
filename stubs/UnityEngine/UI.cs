// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement); not Unity's code.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float fill = 1f;
        private bool filled;

        /// <summary>Kept in 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set
            {
                fill = Mathf.Clamp01(value);
                filled = true;
            }
        }

        internal override string Describe()
        {
            string text = sprite != null ? "image " + sprite.name : "";
            return filled ? text + " fill " + fill.ToString("0.00") : text;
        }

        /// <summary>Sizes the image to its sprite; nothing is drawn here, so no size is kept.</summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";

        internal override string Describe() { return "text \"" + text + "\""; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    /// <summary>A press by the player calls onClick, unless the button is off or not interactable.</summary>
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override string Describe() { return interactable ? "button" : "button (not interactable)"; }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled || !interactable) return;
            onClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of this frame; an unknown name is logged as an error.</summary>
        public static void LoadScene(string sceneName) { PlayerLoop.RequestScene(sceneName); }
    }
}
