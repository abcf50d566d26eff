/*
 * Drives one paging direction of an IPageable. Clicks call Increment or Decrement according to the
 * increment flag. The button's interactable state follows CanIncrement or CanDecrement, refreshed
 * whenever the pageable's Version changes.
 */
namespace cardinal.src.ui {

	using UnityEngine;
	using UnityEngine.UI;

	[RequireComponent(typeof(Button))]
	public class PagingButton
		: MonoBehaviour
	{
		[SerializeField]
		private GameObject pageableObject;

		private IPageable pageable;

		[SerializeField]
		private bool increment;

		private Button button;
		/// <summary>
		/// Starts at 0, so the first Update refreshes unless the pageable's version is also 0.
		/// </summary>
		private ulong version;

		private void Start() {
			this.button = GetComponent<Button>();
			this.pageable = this.pageableObject.GetComponent<IPageable>();
		}

		private void Update() {
			if (this.version != this.pageable.Version)
				this.setInteractability();
		}

		private void setInteractability() {
			this.button.interactable = (this.increment) ? this.pageable.CanIncrement : this.pageable.CanDecrement;
			this.version = this.pageable.Version;
		}



		// Button Callbacks
		public void Event_OnClick() {
			if (this.increment)
				this.pageable.Increment();
			else
				this.pageable.Decrement();
		}

	}

}
