/*
 * Moves typed messages from producer threads to handlers that run inside a Unity coroutine.
 * QueueMessage enqueues under a lock shared by every dispatcher instance. DispatchMessages takes
 * one message at a time under that lock, finds handlers by the message's exact runtime type, and
 * calls them outside the lock. Handlers registered for a base type do not receive subclass
 * messages. After Dispose, QueueMessage throws ObjectDisposedException and the coroutine ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace solnerex.core.platform.websocket
{
	public class TypedMessageDispatcher : IMessageDispatcher, IDisposable
	{
		private static readonly object lockObject = new object();
		private interface IHandlerCollection : IDisposable
		{
			void Invoke(TypedMessage msg);
		}
		private class HandlerCollection<T> : IHandlerCollection where T : TypedMessage
		{
			private List<TypedHandler<T>> typedHandlers;
			public HandlerCollection()
			{
				typedHandlers = new List<TypedHandler<T>>();
			}
			public void Add(TypedHandler<T> handler)
			{
				// Duplicates are ignored, so a delegate added twice is still called once per
				// message.
				if (!typedHandlers.Contains (handler)) {
					typedHandlers.Add (handler);
				}
			}
			public bool Remove(TypedHandler<T> handler)
			{
				return typedHandlers.Remove(handler);
			}
			void IHandlerCollection.Invoke(TypedMessage msg)
			{
				// A handler that adds or removes a handler for the same message type while being
				// called changes this list during enumeration, which List rejects with an
				// exception.
				foreach (var handler in typedHandlers) {
					handler((T)(object)msg);
				}
			}
			public void Dispose()
			{
				typedHandlers.Clear();
				typedHandlers = null;
			}
		}
		private Dictionary<Type, IHandlerCollection> messageHandlers;
		private Queue<TypedMessage> messageQueue;
		public TypedMessageDispatcher ()
		{
			messageHandlers = new Dictionary<Type, IHandlerCollection>();
			messageQueue = new Queue<TypedMessage>();
		}
		public void AddHandler<T>(TypedHandler<T> handler) where T : TypedMessage
		{
			Type msgKey = typeof(T);
			IHandlerCollection handlers;
			if (!messageHandlers.TryGetValue(msgKey, out handlers)) {
				handlers = new HandlerCollection<T>();
				messageHandlers.Add(msgKey, handlers);
			}
			((HandlerCollection<T>)handlers).Add(handler);
		}
		public void RemoveHandler<T>(TypedHandler<T> handler) where T : TypedMessage
		{
			Type msgKey = typeof(T);
			IHandlerCollection handlers;
			if (messageHandlers.TryGetValue(msgKey, out handlers)) {
				((HandlerCollection<T>)handlers).Remove(handler);
			}
		}
		void IMessageDispatcher.QueueMessage (TypedMessage msg)
		{
			lock (lockObject) {
				if (messageQueue == null) {
					throw new ObjectDisposedException ("TypedMessageDispatcher");
				}
				messageQueue.Enqueue (msg);
			}
		}
		public IEnumerator DispatchMessages ()
		{
			while (messageQueue != null) {
				while (messageQueue != null && messageQueue.Count > 0) {
					// TryEnter never blocks the frame; if a producer holds the lock, dispatch
					// retries on the next frame.
					if (Monitor.TryEnter (lockObject)) {
						TypedMessage message;
						try {
							message = messageQueue.Dequeue ();
						} finally {
							Monitor.Exit (lockObject);
						}
						Type msgKey = message.GetType ();
						IHandlerCollection handlers;
						// Messages of a type with no registered handlers are dropped.
						if (messageHandlers.TryGetValue (msgKey, out handlers)) {
							handlers.Invoke (message);
						}
					} else {
						Debug.LogWarning ("Failed to obtain a lock, will try dispatch again next frame.");
						yield return null;
					}
				}
				yield return null;
			}
		}
		/// <summary>
		/// Holding the lock stops producers from enqueueing while the queue is torn down.
		/// </summary>
		public void Dispose ()
		{
			lock (lockObject) {
				foreach (var kvp in messageHandlers) {
					kvp.Value.Dispose ();
				}
				messageHandlers.Clear ();
				messageHandlers = null;
				messageQueue.Clear ();
				messageQueue = null;
			}
		}
	}
}
