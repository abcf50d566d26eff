/*
 * Controls the store's special-offers button as an OTPStoreChoiceDialog over the promo product
 * list. When the version differs from the cached one, it recomputes a status that sets the
 * button's interactability, the new-offers hinter, the animator's LockStatus and the tooltip key.
 * A click may first show a registration nag to guest accounts, then opens the base dialog, which
 * is given a no-offers error when the button is disabled. Building the choices marks new offers as
 * Seen, and a purchase keeps the button disabled until it finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.data;
using cardinal.src.login.anonymous.commands;
using cardinal.src.store.data;
using cardinal.src.ui;
using cardinal.src.ui.commands;
using cardinal.store.data;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.settings.serverSettings;
using solnerex.core.switchboard;
using solnerex.core.ui.ugui.tooltips;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.store.ui
{
	[RequireComponent(typeof(Button))]
	[RequireComponent(typeof(StringTooltipSource))]
	public class PromoButton : OTPStoreChoiceDialog
	{
		/// <summary>
		/// The order matters because the integer value is written to the animator's LockStatus
		/// parameter.
		/// </summary>
		private enum Status
		{
			Available,
			Locked,
			Bulwarked,
			NoProducts,
			DisabledByTutorial
		}

		[SerializeField]
		private string noOffersTooltip = "landing.offers.none";
		[SerializeField]
		private string offersAvailableTooltip = "landing.offers.available";
		[SerializeField]
		private string newOffersAvailableTooltip = "landing.offers.new";
		[SerializeField]
		private string lockedTooltip = "store.offers.tooltip.locked";
		[SerializeField]
		private string bulwarkedTooltip = "store.tooltip.bulwarked";
		[SerializeField]
		private GameObject newPromotionsHinter;
		[SerializeField]
		private bool warnAnonymous;

		/// <summary>
		/// The status stays NoProducts, and the button non-interactable, until the first update
		/// computes a real status.
		/// </summary>
		private Status buttonStatus = Status.NoProducts;
		private Button button;
		private StringTooltipSource tooltips;
		private FeatureSwitchboard featureSwitchboard;
		private Animator animator;
		private SelectableListItem prefab;
		/// <summary>
		/// The last products version handled; Update recomputes the state whenever Version differs
		/// from it.
		/// </summary>
		private ulong cachedVersion;

		public override StoreCategory Category { get { return StoreCategory.Promos; } }
		public override IEnumerable<HydraProductData> Products { get { return this.products.SpecialOffers; } }
		private void Awake()
		{
			GameObjectUtil.GetComponentOrThrow(this, out button);
			// Disabled until updateButtonState runs, so no click goes through before the products
			// and the feature switch are checked.
			button.interactable = false;
		}

		protected override void start()
		{
			base.start();
			tooltips = GetComponent<StringTooltipSource>();
			featureSwitchboard = Finder.FindOrThrow<FeatureSwitchboard>();
			animator = GetComponent<Animator>();
			prefab = DialogSubItemLoader.Find().LoadPrefab("BasicProductDefault");
			// Set after base.start has run, naming the dialog used for the choices.
			specifiedChoiceDialog = "StorePurchaseDialogGrid";
		}

		private void Update()
		{
			if (this.Version != cachedVersion)
			{
				updateButtonState();
			}
		}
		private void updateButtonState()
		{
			updateButtonState(false);
		}
		private void updateButtonState(bool forceDisable)
		{
			// The version is cached first, so forced or direct recomputes also count as handling
			// the current version.
			cachedVersion = this.products.Version;
			// A closed StoreGenericFeature switch wins over everything, including available
			// products and forceDisable.
			if (!featureSwitchboard.GetStatus("StoreGenericFeature").Open)
			{
				buttonStatus = Status.Bulwarked;
			}
			else if (Products.Count() > 0 && !forceDisable)
			{
				// Reached only when the feature is open; with forceDisable the status falls to
				// NoProducts even when offers exist.
				buttonStatus = Status.Available;
			}
			else
			{
				buttonStatus = Status.NoProducts;
			}

			// Tutorial override:
			if (buttonStatus == Status.Available && DisabledByTutorial)
			{
				// The tutorial overrides only Available; Bulwarked and NoProducts are left as they
				// are.
				buttonStatus = Status.DisabledByTutorial;
			}

			// Only the Available status makes the button interactable.
			button.interactable = buttonStatus == Status.Available;

			if (newPromotionsHinter != null)
			{
				var noItemsAreNew = !Products.Any(IsNew);
				// The hinter shows only when at least one offer is still New and the button is
				// interactable.
				newPromotionsHinter.SetActive(!noItemsAreNew && button.IsInteractable());
			}

			if (animator != null)
			{
				// The enum's integer value is written, for example 2 for Bulwarked and 4 for
				// DisabledByTutorial.
				animator.SetInteger("LockStatus", (int)buttonStatus);
			}

			updateTooltip();
		}

		private void updateTooltip()
		{
			switch (buttonStatus)
			{
				case Status.Available:
				// A button held back by the tutorial still shows the offers tooltip, choosing the
				// new-offers key when any offer is New.
				case Status.DisabledByTutorial:
					var noItemsAreNew = !Products.Any(IsNew);
					tooltips.TooltipString = noItemsAreNew ? offersAvailableTooltip : newOffersAvailableTooltip;
					break;

				case Status.Bulwarked:
					tooltips.TooltipString = bulwarkedTooltip;
					break;

				case Status.Locked:
					tooltips.TooltipString = lockedTooltip;
					break;

				case Status.NoProducts:
					tooltips.TooltipString = noOffersTooltip;
					break;
				default:
					Debug.LogError("No tooltip for unexpected status: " + buttonStatus);
					tooltips.TooltipString = noOffersTooltip;
					break;
			}
		}

		protected override IEnumerator onClick()
		{
			// The nag needs an enabled button, warnAnonymous set, the nag preference on and a
			// guest account; the base click still runs afterwards.
			if (button.interactable && this.warnAnonymous && (bool)Prefs.NagAnonymousStoreUse && AccountProvider.Find().Account.GetOne<AccountGuestData>().IsGuest)
			{
				yield return CommandUtil.Execute(new ShowStoreRegistrationNag());
			}

			if (button.interactable)
			{
				yield return base.onClick();
			}
			else
			{
				// Any disabled button, including one whose feature switch is closed, passes the
				// no-offers key as the base error.
				error = "landing.offers.none";
				yield return base.onClick();
			}
		}

		protected override void setChoices()
		{
			// Wraps each promo product in a StoreItemPrefabDataComponent built from the
			// BasicProductDefault prefab loaded in start.
			this.choices = new ProductSelectData(Products.Select(x => new StoreItemPrefabDataComponent(this.prefab, x)).Cast<PrefabDataComponent<SelectableListItem>>(), false);

			foreach(var product in Products)
			{
				// Opening the choices moves every New offer to Seen.
				if(OTPProductState.Get(product.ArchetypeID).Get() == OTPProductState.States.New)
					OTPProductState.Set(product.ArchetypeID, OTPProductState.States.Seen);
			}

			// Recomputed right away so the hinter and tooltip reflect the offers just marked Seen.
			this.updateButtonState();
		}

		public void PerformPurchaseWithoutClick(HydraProductData product)
		{
			// Runs the same purchase path as a pick from the dialog, including the temporary
			// disable.
			StartCoroutine(this.purchaseProduct(product));
		}

		protected override IEnumerator purchaseProduct(HydraProductData product)
		{
			// The button stays disabled for the whole purchase, and the call after the base
			// purchase returns restores the computed status.
			updateButtonState(forceDisable: true);
			yield return base.purchaseProduct(product);
			updateButtonState();
		}

		private bool IsNew(HydraProductData product) => OTPProductState.Get(product.ArchetypeID).Get() == OTPProductState.States.New;
	}
}
