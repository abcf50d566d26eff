/*
 * Drives the cancel button, spinner and failure notice of a matchmaking dialog from the request's
 * status. setState reacts only to status changes. A click during Requesting is remembered, and the
 * cancel is sent once the status turns QUEUED; a click during QUEUED sends it at once. A Canceled
 * status closes the enclosing dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using solnerex.core;
using solnerex.core.matchmaking;
using solnerex.core.ids;
using solnerex.core.util.Instantiation;

namespace cardinal.versus.UI
{
	public class CancelMatchmaking : Subscriber<MatchmakingRequestData>
	{
		[SerializeField]
		Button button;
		[SerializeField]
		RectTransformInstantiator spinner;
		[SerializeField]
		GameObject couldNotCancel;

		/// <summary>
		/// cancelRequested records the click, and cancelSent records that the provider accepted it.
		/// Neither is reset anywhere here.
		/// </summary>
		bool cancelRequested;
		bool cancelSent;

		MatchmakingProvider matchmaking;
		cardinal.src.dialogs.IDialog dialog;
		
		protected override void start()
		{
			base.start();
			Finder.FindOrThrow<MatchmakingProvider>(out this.matchmaking);
			this.dialog = GameObjectUtil.GetMonoInterfaceOnAncestorOrThrow<cardinal.src.dialogs.IDialog>(this.transform);
		}

		protected override void update()
		{
			base.update();
			if (model == null)
			{
				// With no model yet, the view is shown as Requesting.
				setState(Statuses.Requesting);
			}
			else
			{
				setState(model.Request.Status);
			}
		}

		void Awake()
		{
			setState(Statuses.Requesting);
			button.onClick.AddListener(handleClick);
		}

		/// <summary>
		/// This is null before the first call, so the call from Awake always applies the Requesting
		/// layout.
		/// </summary>
		Statuses? previousStatus;
		void setState(Statuses status)
		{
			if (previousStatus != status || previousStatus == null)
			{
				previousStatus = status;

				// A cancel clicked while Requesting is deferred and sent here once the request is
				// QUEUED.
				if (cancelRequested && !cancelSent && status == Statuses.QUEUED)
				{
					sendCancel();
				}

				if (status == Statuses.Canceled)
				{
					this.dialog.Close();
				}

				switch (status)
				{
					case Statuses.Requesting:
					case Statuses.QUEUED:
						// Once a cancel is requested, the button locks and the spinner stays until
						// the status moves on.
						button.interactable = !cancelRequested;
						if (cancelRequested) spinner.Instantiate();
						else spinner.DestroyInstance();
						setActive(couldNotCancel, false);
						break;
					case Statuses.Error:
						button.interactable = false;
						spinner.DestroyInstance();
						// The failure notice appears only when a requested cancel ended in Error.
						// An Error without a click just disables the button.
						setActive(couldNotCancel, cancelRequested);
						break;
					case Statuses.Found:
						button.interactable = false;
						spinner.Instantiate();
						setActive(couldNotCancel, false);
						break;

					default:
						button.interactable = false;
						spinner.DestroyInstance();
						setActive(couldNotCancel, false);
						break;
				}
			}
		}

		void setActive(GameObject go, bool active)
		{
			if (go.activeSelf != active)
			{
				go.SetActive(active);
			}
		}

		void handleClick()
		{
			if (!cancelRequested && model != null)
			{
				// Clicks in Found, Error or other statuses are ignored. A second click is also
				// ignored because cancelRequested is already set.
				switch (model.Request.Status)
				{
					case Statuses.Requesting:
						cancelRequested = true;
						break;
					case Statuses.QUEUED:
						cancelRequested = true;
						sendCancel();
						break;
					default: break;
				}
			}
		}

		void sendCancel()
		{
			if (cancelRequested && !cancelSent)
			{
				// cancelSent stays false if the provider refuses, so a later change to QUEUED
				// retries.
				cancelSent = matchmaking.TryCancelRequest();
			}
		}
	}
}
