// Stand-in for the Unity engine's UI (UnityEngine.UI: Graphic, Image, Text, Selectable, Button,
// ScrollRect, LayoutRebuilder) and events (UnityEngine.Events: UnityAction, UnityEvent). Nothing is
// drawn and there is no layout engine; each element holds what is set on it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _Listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            _Listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            _Listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners present when the call starts, in the order added.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction listener in _Listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        private Color _Color = new Color(1f, 1f, 1f, 1f);
        private bool _RaycastTarget = true;

        public Color color
        {
            get { return _Color; }
            set { _Color = value; }
        }

        public bool raycastTarget
        {
            get { return _RaycastTarget; }
            set { _RaycastTarget = value; }
        }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        private Sprite _Sprite;
        private float _FillAmount = 1f;

        public Sprite sprite
        {
            get { return _Sprite; }
            set { _Sprite = value; }
        }

        public float fillAmount
        {
            get { return _FillAmount; }
            set { _FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        private string _Text = string.Empty;

        public string text
        {
            get { return _Text; }
            set { _Text = value; }
        }
    }

    public class Selectable : MonoBehaviour
    {
        private bool _Interactable = true;

        public bool interactable
        {
            get { return _Interactable; }
            set { _Interactable = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent _OnClick = new ButtonClickedEvent();

        /// <summary>
        /// A click is onClick.Invoke(); the host does it for a player's click.
        /// </summary>
        public ButtonClickedEvent onClick { get { return _OnClick; } }
    }

    public class ScrollRect : MonoBehaviour
    {
        private RectTransform _Content;
        private bool _Vertical = true;
        private bool _Horizontal = true;

        public RectTransform content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        public bool vertical
        {
            get { return _Vertical; }
            set { _Vertical = value; }
        }

        public bool horizontal
        {
            get { return _Horizontal; }
            set { _Horizontal = value; }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// There is no layout engine, so there is nothing to rebuild.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
