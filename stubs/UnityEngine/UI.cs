// Stands in for Unity's UI (Text, Image, RawImage, Button), UnityEvent and the event system's
// pointer handlers.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// These components only store their values; nothing is drawn or laid out.
    /// </summary>
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        float fill = 1f;

        // Kept within 0..1, as in Unity.
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        public float alphaHitTestMinimumThreshold { get; set; }
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }

        // Instantiate gives the copy its own event with the same listeners.
        internal UnityEvent Copy()
        {
            return new UnityEvent { listeners = new List<UnityAction>(listeners) };
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Carries no data, unlike Unity's, which holds the pointer's position and button.
    /// </summary>
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
