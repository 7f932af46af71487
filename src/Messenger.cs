using System;
using System.Collections.Generic;

/// <summary>
/// Event hub for Callback listeners, keyed by event name. MessengerHelper clears it after each
/// scene load.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Delegate> listeners = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler)
	{
		Delegate current;
		listeners.TryGetValue(eventType, out current);
		listeners[eventType] = (Callback)current + handler;
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		Delegate current;
		if (listeners.TryGetValue(eventType, out current))
		{
			listeners[eventType] = (Callback)current - handler;
		}
	}

	/// <summary>
	/// Calls every listener of the event. With requireListener and no listener, this throws.
	/// </summary>
	public static void Broadcast(string eventType, bool requireListener)
	{
		Delegate current;
		listeners.TryGetValue(eventType, out current);
		if (current == null)
		{
			if (requireListener)
				throw new Exception("Broadcasting message \"" + eventType + "\" but no listener found.");
			return;
		}
		((Callback)current)();
	}

	public static void Cleanup()
	{
		listeners.Clear();
	}
}
