/*
 * Drives one pack-count tab in the pack store: it shows the price supplied by the tab controller,
 * decides whether the button can be pressed, and reports clicks back to the controller. Each frame
 * it compares the feature switchboard's Version with the last seen value and, on a change, rereads
 * whether the real-currency feature is open and refreshes.
 */
namespace cardinal.src.packsStore
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using solnerex.core;
	using solnerex.core.switchboard;
	using cardinal.src.store.ui;

	public class PackStoreButtonTab : MonoBehaviour
	{
		// Fields
		private FeatureSwitchboard bulwark;

		[SerializeField]
		private PackCount numPacks = PackCount.One;

		[SerializeField]
		private Text cost = null;

		[SerializeField]
		private PackStoreTabSelectionController tabController = null;

		[SerializeField]
		private bool isRMTPurchase = false;

		[SerializeField]
		private SetStoreMaintenanceIconDisplay maintenanceDisplay = null;

		private bool RMTAvailable = false;

		/// <summary>
		/// Last seen switchboard Version; starting at 0 makes the first Update refresh unless
		/// Version is also 0.
		/// </summary>
		private ulong cached = 0;
		private ulong version
		{
			get
			{
				return this.bulwark.Version;
			}
		}

		private bool overrideInteractableToFalse = false;
		[SerializeField] private Button tab = null;


		public enum PackCount
		{
			One = 1,
			Two = 2,
			Six = 6,
			Seven = 7,
			Fifteen = 15,
			Forty = 40,
			Sixty = 60
		}


		//Properties
		public bool OverrideInteractableToFalse
		{
			get{ return overrideInteractableToFalse; }
			set 
			{
				overrideInteractableToFalse = value;
				this.dirtyUpdate(); 
			}
		}
		public PackCount NumPacks { get { return this.numPacks; } }
		public Button TabButton { get { return this.tab; } }

		//Awake
		private void Awake()
		{
			this.tab.onClick.AddListener(this.buttonClicked);
		}

		// Called when the Button event is triggered
		private void buttonClicked()
		{
			this.tabController.PriceButtonClicked(this);
		}

		// Every frame, check whether the real-currency feature is open
		private void Update()
		{
			if(this.bulwark == null)
			{
				Finder.FindOrThrow(out this.bulwark);
			}

			if(this.cached != this.version)
			{
				this.RMTAvailable = this.bulwark.GetStatus("realcurrencyfeature").Open;
				this.cached = this.version;
				this.dirtyUpdate();
			}
		}

		private void dirtyUpdate()
		{
			this.cost.text = this.tabController.GetCost(this.NumPacks, this.isRMTPurchase, this.RMTAvailable);
			// An empty cost string from the controller marks the price as unavailable.
			bool valid = (this.cost.text != string.Empty);

			// Real-money tabs need a price, the feature open and no override; other tabs need only
			// a price, so the override has no effect on them.
			this.tab.interactable = this.isRMTPurchase ? valid && this.RMTAvailable && !this.overrideInteractableToFalse : valid;
			if(this.isRMTPurchase)
			{
				this.maintenanceDisplay.PriceError = !valid;
			}
		}
	}
}
