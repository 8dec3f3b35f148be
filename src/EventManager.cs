using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Adds callbacks to an EventTrigger, one entry for each event type.
/// </summary>
public class EventManager
{
    //给EventTrigger添加对应类型的事件
    public static void AddEvent(EventTrigger trigger, UnityAction<BaseEventData> action, EventTriggerType type)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(action);
        trigger.triggers.Add(entry);
    }
}
