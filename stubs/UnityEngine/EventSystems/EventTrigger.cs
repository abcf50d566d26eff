// Stand-in for the game engine's EventTrigger: runs the callbacks of its entries for the pointer
// events they name.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers { get; set; } = new List<Entry>();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            foreach (var entry in triggers)
            {
                if (entry.eventID == EventTriggerType.PointerClick)
                    entry.callback.Invoke(eventData);
            }
        }
    }
}
