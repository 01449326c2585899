using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scripts register a callback for an EventID, and posting the event calls every callback
/// registered for it with the sender and the param.
/// </summary>
public static class EventDispatcherExtension
{
	private static Dictionary<EventID, Action<Component, object>> _listeners = new Dictionary<EventID, Action<Component, object>>();

	public static void RegisterListener(this MonoBehaviour listener, EventID eventID, Action<Component, object> callback)
	{
		Action<Component, object> callbacks;
		_listeners.TryGetValue(eventID, out callbacks);
		_listeners[eventID] = callbacks + callback;
	}

	public static void PostEvent(this MonoBehaviour sender, EventID eventID, object param = null)
	{
		Action<Component, object> callbacks;
		if (_listeners.TryGetValue(eventID, out callbacks))
			callbacks(sender, param);
	}
}
