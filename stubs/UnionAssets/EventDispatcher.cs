// Stand-in for the UnionAssets.FLE event kit: a behaviour that keeps listeners by event name and calls them on dispatch.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
    public class EventDispatcher : MonoBehaviour
    {
        private readonly Dictionary<string, List<EventHandlerFunction>> listeners = new Dictionary<string, List<EventHandlerFunction>>();
        private readonly Dictionary<string, List<DataEventHandlerFunction>> dataListeners = new Dictionary<string, List<DataEventHandlerFunction>>();

        public void addEventListener(string eventName, EventHandlerFunction handler)
        {
            if (!listeners.ContainsKey(eventName))
                listeners[eventName] = new List<EventHandlerFunction>();
            listeners[eventName].Add(handler);
        }

        public void addEventListener(string eventName, DataEventHandlerFunction handler)
        {
            if (!dataListeners.ContainsKey(eventName))
                dataListeners[eventName] = new List<DataEventHandlerFunction>();
            dataListeners[eventName].Add(handler);
        }

        public void removeEventListener(string eventName, EventHandlerFunction handler)
        {
            if (listeners.ContainsKey(eventName))
                listeners[eventName].Remove(handler);
        }

        public void removeEventListener(string eventName, DataEventHandlerFunction handler)
        {
            if (dataListeners.ContainsKey(eventName))
                dataListeners[eventName].Remove(handler);
        }

        public void dispatch(string eventName)
        {
            dispatch(eventName, null);
        }

        public void dispatch(string eventName, object data)
        {
            // Copies: a listener may remove itself while it is called.
            if (listeners.ContainsKey(eventName))
                foreach (EventHandlerFunction handler in new List<EventHandlerFunction>(listeners[eventName]))
                    handler();
            if (dataListeners.ContainsKey(eventName))
            {
                CEvent e = new CEvent(eventName, data, this);
                foreach (DataEventHandlerFunction handler in new List<DataEventHandlerFunction>(dataListeners[eventName]))
                    handler(e);
            }
        }
    }

    public class CEvent
    {
        public readonly string name;
        public readonly object data;
        public readonly EventDispatcher dispatcher;

        public CEvent(string name, object data, EventDispatcher dispatcher)
        {
            this.name = name;
            this.data = data;
            this.dispatcher = dispatcher;
        }
    }
}
