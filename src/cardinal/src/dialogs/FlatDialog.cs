/*
 * Dialog driven by UnityEvents. Open resets the state, pushes the data to an optional
 * SubscriptionProvider and fires OpenRequest. Close fires CloseRequest once per opening. The close
 * finishes only when a listener or animation event calls Event_SignalClosed. State reports Open,
 * then Closing, then CLOSED.
 */
using UnityEngine;
using UnityEngine.Events;
using solnerex.core.data.composition;

namespace cardinal.src.dialogs {
	public class FlatDialog : MonoBehaviour, IDialog, IGameObject {
		private bool closeRequested = false;
		private bool closed = false;

		[SerializeField]
		private UnityEvent _closeRequest = new UnityEvent();
		[SerializeField]
		private UnityEvent _openRequest = new UnityEvent();

		#region Dispose
		/// <summary>
		/// Clears listeners added at runtime so no callbacks stay attached to a destroyed dialog.
		/// </summary>
		void OnDestroy() {
			OpenRequest.RemoveAllListeners();
			CloseRequest.RemoveAllListeners(); 
		}

		#endregion

		#region IDialog
		public void Open(IDataComposition data) {
			// Resetting both flags lets the same instance be opened again after a previous close.
			closeRequested = false;
			closed = false;
			var subscriber = GetComponent<SubscriptionProvider>();

			if (subscriber != null) {
				// A null data argument clears the provider's data rather than leaving the previous
				// dialog's data in place.
				subscriber.Data = data != null ? data.Composition : null;
			}

			OpenRequest.Invoke();
		}

		public void Close() {
			// Repeated Close calls while closing or closed are ignored, so CloseRequest fires once
			// until the next Open.
			if (!closeRequested && !closed) {
				closeRequested = true;
				CloseRequest.Invoke();
			}
		}

		/// <summary>
		/// Only this call marks the dialog fully closed, so Closed stays false until the close
		/// listener signals it.
		/// </summary>
		public void Event_SignalClosed() {
			closed = true;
		}

		public DialogState State {
			get {
				if (closed) return DialogState.CLOSED;
				if (closeRequested) return DialogState.Closing;
				return DialogState.Open;
			}
		}

		public bool Closed {
			get {
				return closed;
			}
		}

		public UnityEvent CloseRequest {
			get {
				return _closeRequest;
			}
		}

		public UnityEvent OpenRequest {
			get {
				return _openRequest;
			}
		}

		GameObject IGameObject.gameObject {
			get { return base.gameObject; }
		}

		Transform IGameObject.transform {
			get {
				return base.transform;
			}
		}

		#endregion
	}

}
