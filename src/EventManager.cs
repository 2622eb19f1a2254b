/*
 * Keeps one multicast delegate per event name. Listeners are combined in subscription order and
 * all get the same parameters array.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    /// <summary>
    /// Named game events and their listeners.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<string, Action<object[]>> Listeners = new Dictionary<string, Action<object[]>>();

        public static void StartListening(string eventName, Action<object[]> listener)
        {
            // For a new name, listeners comes back null and null + listener is just the listener.
            Listeners.TryGetValue(eventName, out var listeners);
            Listeners[eventName] = listeners + listener;
        }

        public static void TriggerEvent(string eventName, object[] parameters = null)
        {
            // Triggering a name with no listeners does nothing.
            if (Listeners.TryGetValue(eventName, out var listeners))
            {
                listeners(parameters);
            }
        }
    }
}
