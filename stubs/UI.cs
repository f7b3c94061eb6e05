// Stand-in for Unity's UI package and UnityEvent (state only, no rendering).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                }
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        /// <summary>
        /// Internal here, so scripts cannot raise the event themselves, unlike Unity's public
        /// Invoke.
        /// </summary>
        internal void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                try
                {
                    call(arg0);
                }
                catch (Exception e)
                {
                    Host.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : MonoBehaviour
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class DropdownEvent : UnityEvent<int>
        {
        }

        // Only the number of options is used; the text is not kept.
        [Serializable]
        public class OptionData
        {
            public OptionData(string text)
            {
            }
        }

        public List<OptionData> options = new List<OptionData>();

        [SerializeField] private int m_Value;
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value)
                {
                    return;
                }
                // Any int is stored, while Unity's Dropdown clamps the value to the options' range
                // and ignores changes when there are no options.
                m_Value = value;
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        // 1 is the top of the list, where a fresh list starts.
        [SerializeField] private float m_VerticalNormalizedPosition = 1f;
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public float verticalNormalizedPosition
        {
            get { return m_VerticalNormalizedPosition; }
            set
            {
                if (value == m_VerticalNormalizedPosition)
                {
                    return;
                }
                m_VerticalNormalizedPosition = value;
                m_OnValueChanged.Invoke(new Vector2(0f, value));
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
        }
    }
}

namespace UnityEngine.Networking
{
    // Only here so that `using UnityEngine.Networking;` compiles; the scripts use WWW instead.
    internal static class NetworkingPlaceholder
    {
    }
}
