/*
 * Opens the options menu from a Button's object, either when the Escape key event fires or when
 * ShowDialog is called. It tracks the running menu command so that only one opens at a time. The
 * escape handler is registered at priority 3 while enabled and unregistered when disabled. A
 * session listener interrupts the open menu when a match is found, and the same interrupt runs on
 * destroy.
 */
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.matchmaking;
using solnerex.core.session;
using UnityEngine;
using UnityEngine.UI;

using cardinal.src.account;
using cardinal.src.dialogs;

namespace cardinal.ui
{
	[RequireComponent(typeof(Button))]
	public class OptionsButton : MonoBehaviour
	{
		private void Awake()
		{
			// Awake runs before OnEnable, so the notifier manager is ready for registration.
			eventNotifierManager = cardinal.src.common.EventNotifierManager.FindOrThrow();
			GameObjectUtil.GetComponentOrThrow(this, out button);
		}

		private void OnEnable()
		{
			eventNotifierManager.Register("EscapePressed", 3, escapePressed);
		}

		private void Start()
		{
			session = SessionProvider.Find();
			// The same handler is removed in OnDestroy.
			session.AddListener<solnerex.core.matchmaking.messages.incoming.MatchFound>(interruptIfNeeded);
		}

		private void OnDisable()
		{
			eventNotifierManager.UnRegister("EscapePressed", 3, escapePressed);
		}

		private void OnDestroy()
		{
			// session is null if the object is destroyed before Start runs, so both the listener
			// removal and the interrupt are skipped.
			if (session != null)
			{
				session.RemoveListener<solnerex.core.matchmaking.messages.incoming.MatchFound>(interruptIfNeeded);
				interruptIfNeeded();
			}
		}

		private bool escapePressed()
		{
			// Returns true whenever no menu is running, even when ShowDialog opens nothing because
			// Allowed is false. While a menu is open, it returns false.
			if (runningDisplay == null || runningDisplay.Completed)
			{
				ShowDialog();
				return true;
			}
			return false;
		}

		public void ShowDialog()
		{
			if (Allowed)
			{
				// The command is started, not awaited; Completed is checked later to see whether
				// it still runs.
				runningDisplay = new ShowOptionsMenu(prefab).WithInterrupt();
				runningDisplay.Execute();
			}
		}

		public bool Allowed {
			get {
				// Requires the component to be active and enabled and the Button to be
				// interactable.
				return isActiveAndEnabled && button.IsInteractable();
			}
		}

		private void interruptIfNeeded()
		{
			if (runningDisplay != null && !runningDisplay.Completed)
			{
				runningDisplay.Interrupt();
			}
		}

		[SerializeField] private FlatDialog prefab;

		private InterruptableCommand runningDisplay;
		private SessionProvider session;
		private Button button;
		private cardinal.src.common.EventNotifierManager eventNotifierManager;
	}
}
