// Stand-in for the Unity engine's UI, event system and events: only the members that this
// project's code calls. The host hands presses in through EventTrigger.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// Any value is kept here, while Unity clamps fillAmount to the range 0 to 1.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerDown,
        PointerUp,
    }

    public class BaseEventData
    {
    }

    public class EventTrigger : Behaviour
    {
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent<BaseEventData> callback = new UnityEvent<BaseEventData>();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(BaseEventData eventData)
        {
            Fire(EventTriggerType.PointerDown, eventData);
        }

        public void OnPointerUp(BaseEventData eventData)
        {
            Fire(EventTriggerType.PointerUp, eventData);
        }

        void Fire(EventTriggerType type, BaseEventData eventData)
        {
            foreach (Entry entry in triggers)
                if (entry.eventID == type)
                    entry.callback.Invoke(eventData);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            calls.ForEach(call => call());
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            calls.ForEach(call => call(arg0));
        }
    }
}
