using System;
using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// Adds, removes and dispatches events on any object through the EventDispatcher manager.
	/// </summary>
	public static class EventExtensions
	{
		private static EventDispatcher dispatcher
		{
			get { return GameManagers.GetMgr<EventDispatcher>(); }
		}

		public static void AddListener<T>(this object target, Action<T> handler) where T : SOLNEREXEvent
		{
			dispatcher.AddListener(target, typeof(T), handler);
		}

		public static void AddListener<T>(this object target, Action handler) where T : SOLNEREXEvent
		{
			dispatcher.AddListener(target, typeof(T), handler);
		}

		public static void RemoveListener<T>(this object target, Action<T> handler) where T : SOLNEREXEvent
		{
			dispatcher.RemoveListener(target, typeof(T), handler);
		}

		public static void RemoveListener<T>(this object target, Action handler) where T : SOLNEREXEvent
		{
			dispatcher.RemoveListener(target, typeof(T), handler);
		}

		public static void RemoveAllListeners(this object target)
		{
			dispatcher.RemoveAllListeners(target);
		}

		/// <summary>
		/// Hands the event to the target's listeners. A BubbleEvent then goes on to the target's
		/// transform and up through its parents until a listener stops it.
		/// </summary>
		public static void DispatchEvent(this object target, SOLNEREXEvent evt)
		{
			dispatcher.Dispatch(target, evt);
			BubbleEvent bubble = evt as BubbleEvent;
			Component component = target as Component;
			if (bubble == null || component == null)
			{
				return;
			}
			Transform next = component is Transform ? component.transform.parent : component.transform;
			while (next != null && bubble.Bubbling)
			{
				dispatcher.Dispatch(next, evt);
				next = next.parent;
			}
		}
	}
}
