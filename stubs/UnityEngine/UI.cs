// Stand-in for the engine's UI: Canvas, CanvasGroup and CanvasRenderer (UnityEngine), Text, Image
// and Button (UnityEngine.UI), and the pointer handlers (UnityEngine.EventSystems). Nothing is
// drawn; each keeps what scripts set.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public Camera worldCamera;

        /// <summary>The canvas covers the screen.</summary>
        public Rect pixelRect
        {
            get { return new Rect(0f, 0f, Screen.width, Screen.height); }
        }
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
    }

    public class CanvasRenderer : Component
    {
        float from = 1f;
        float to = 1f;
        float start;
        float duration;
        bool unscaled;

        float Now
        {
            get { return unscaled ? Time.realtimeSinceStartup : Time.time; }
        }

        public float GetAlpha()
        {
            if (duration <= 0f)
                return to;
            return Mathf.Lerp(from, to, (Now - start) / duration);
        }

        public void SetAlpha(float alpha)
        {
            from = to = alpha;
            duration = 0f;
        }

        internal void FadeTo(float alpha, float seconds, bool ignoreTimeScale)
        {
            from = GetAlpha();
            to = alpha;
            unscaled = ignoreTimeScale;
            start = Now;
            duration = seconds;
        }
    }

    namespace Events
    {
        public delegate void UnityAction();

        public class UnityEvent
        {
            readonly List<UnityAction> listeners = new List<UnityAction>();

            public void AddListener(UnityAction call)
            {
                listeners.Add(call);
            }

            public void RemoveAllListeners()
            {
                listeners.Clear();
            }

            /// <summary>Host entry: the event fires, as a click on the button does.</summary>
            public void Invoke()
            {
                foreach (UnityAction call in listeners.ToArray())
                    call();
            }
        }
    }

    namespace UI
    {
        public class Graphic : Behaviour
        {
            public Color color = Color.white;

            public RectTransform rectTransform
            {
                get { return (RectTransform)transform; }
            }

            public CanvasRenderer canvasRenderer
            {
                get
                {
                    CanvasRenderer renderer = GetComponent<CanvasRenderer>();
                    // Adds a CanvasRenderer on first use when the object has none. In Unity a
                    // Graphic requires a CanvasRenderer, so one is already there and the getter
                    // only returns it.
                    return renderer ? renderer : gameObject.AddComponent<CanvasRenderer>();
                }
            }

            public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
            {
                canvasRenderer.FadeTo(alpha, duration, ignoreTimeScale);
            }
        }

        public class Text : Graphic
        {
            public string text = string.Empty;
        }

        public class Image : Graphic
        {
            public Sprite sprite;
        }

        public struct SpriteState
        {
            public Sprite highlightedSprite;
            public Sprite disabledSprite;
        }

        public class Selectable : Behaviour
        {
            public bool interactable = true;
            public SpriteState spriteState;

            public Image image
            {
                // Looks up an Image on the same object. Unity instead returns the selectable's
                // target graphic cast to Image, which can sit on another object.
                get { return GetComponent<Image>(); }
            }
        }

        public class Button : Selectable
        {
            public class ButtonClickedEvent : UnityEvent
            {
            }

            [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
        }
    }

    namespace EventSystems
    {
        /// <summary>
        /// Built here with no arguments. Unity's pointer event data takes an EventSystem in its
        /// constructor.
        /// </summary>
        public class PointerEventData
        {
        }

        public interface IPointerEnterHandler
        {
            void OnPointerEnter(PointerEventData eventData);
        }

        public interface IPointerExitHandler
        {
            void OnPointerExit(PointerEventData eventData);
        }

        public class EventSystem : Behaviour
        {
        }
    }

    /// <summary>Adding the script first adds the component it requires, if the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type requiredType;

        public RequireComponent(Type requiredComponent)
        {
            requiredType = requiredComponent;
        }
    }

    /// <summary>Build markers of the engine's web player; they change nothing here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotConvertedAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotRenamedAttribute : Attribute
    {
    }
}
