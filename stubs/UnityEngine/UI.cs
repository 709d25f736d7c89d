// Stand-in for the Unity engine, not Unity itself: UI components that hold their values and raise
// their events; nothing is rendered.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg)
        {
            foreach (var call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The event system does nothing in this stub, while Unity's routes input to the UI; here
    /// clicks and edits come from calling the events directly.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : MonoBehaviour
    {
        private string current = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public bool isFocused;

        public string text
        {
            get { return current; }
            set
            {
                var changed = value ?? string.Empty;
                if (changed != current)
                {
                    current = changed;
                    onValueChanged.Invoke(changed);
                }
            }
        }

        public void ActivateInputField()
        {
            isFocused = true;
        }
    }

    public class Dropdown : MonoBehaviour
    {
        private int current;
        public List<OptionData> options = new List<OptionData>();
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return current; }
            set
            {
                if (value == current || options.Count == 0)
                {
                    return;
                }
                current = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(current);
            }
        }

        public void AddOptions(List<OptionData> newOptions)
        {
            options.AddRange(newOptions);
        }

        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }
    }
}
