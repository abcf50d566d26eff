using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the listeners that objects add for event types, and hands each dispatched event to the
/// listeners of its target for its type or a base type. Lives on the GameManagers object.
/// </summary>
public class EventDispatcher : MonoBehaviour, IGameManager
{
	private class Listener
	{
		public Type EventType;
		public Delegate Handler;
	}

	private readonly Dictionary<object, List<Listener>> listeners = new Dictionary<object, List<Listener>>(ReferenceEqualityComparer.Instance);

	public void AddListener(object target, Type eventType, Delegate handler)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(target, out list))
		{
			list = new List<Listener>();
			listeners[target] = list;
		}
		list.Add(new Listener { EventType = eventType, Handler = handler });
	}

	public void RemoveListener(object target, Type eventType, Delegate handler)
	{
		List<Listener> list;
		if (listeners.TryGetValue(target, out list))
		{
			list.RemoveAll(l => l.EventType == eventType && l.Handler.Equals(handler));
			if (list.Count == 0)
			{
				listeners.Remove(target);
			}
		}
	}

	public void RemoveAllListeners(object target)
	{
		listeners.Remove(target);
	}

	public void Dispatch(object target, SOLNEREXEvent evt)
	{
		List<Listener> list;
		if (!listeners.TryGetValue(target, out list))
		{
			return;
		}
		// A copy, so listeners may add or remove listeners while the event is handled.
		foreach (Listener listener in list.ToList())
		{
			if (listener.EventType.IsInstanceOfType(evt))
			{
				if (listener.Handler is Action)
				{
					((Action)listener.Handler)();
				}
				else
				{
					listener.Handler.DynamicInvoke(evt);
				}
			}
		}
	}

	/// <summary>
	/// Drops the listeners of destroyed objects.
	/// </summary>
	public void Cleanup()
	{
		foreach (object target in listeners.Keys.ToList())
		{
			UnityEngine.Object unityObject = target as UnityEngine.Object;
			if (!ReferenceEquals(unityObject, null) && unityObject == null)
			{
				listeners.Remove(target);
			}
		}
	}
}
