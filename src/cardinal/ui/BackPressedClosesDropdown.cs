/*
 * Hides its Dropdown whenever BackPressed is raised. It registers with the EventNotifierManager at
 * priority -1 on Start and unregisters on destroy.
 */
namespace cardinal.ui {

	using solnerex.core;
	using cardinal.src.common;

	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(Dropdown))]
	public class BackPressedClosesDropdown
		: MonoBehaviour
	{
		private const int PRIORITY = -1;

		private Dropdown dropdown;
		private EventNotifierManager eventNotifier;

		private void Start() {
			Finder.FindOrThrow(out this.eventNotifier);
			GameObjectUtil.GetComponentOrThrow(this, out this.dropdown);
			this.eventNotifier.Register(BackButtonBehaviour.BackPressed, PRIORITY, backPressed);
		}

		/// <summary>
		/// The null check covers destruction before Start has run.
		/// </summary>
		private void OnDestroy() {
			if (this.eventNotifier != null)
				this.eventNotifier.UnRegister(BackButtonBehaviour.BackPressed, PRIORITY, backPressed);
		}

		private bool backPressed() {
			dropdown.Hide();
			return false;
		}

	}

}
