/*
 * Locks or unlocks a store tile button and drives its animator and tooltip from the tile's
 * products, the account's feature locks and the IAP store's availability. Start gathers the
 * components and services and computes the status once. Update computes it again whenever the
 * tile's Version changes, and the arena unlock coroutine does so after the scene has faded in.
 */
using System.Collections;
using System.Linq;
using cardinal.preferences;
using cardinal.src.scenes.transitions;
using UnityEngine;
using cardinal.src.account;
using UnityEngine.UI;
using System;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.logging;
using solnerex.core.ui.ugui.tooltips;
using solnerex.iap.store;
using hydra.enums;

namespace cardinal.src.store.ui
{
	[RequireComponent(typeof (IStoreTileButton), typeof (Animator))]
	[RequireComponent(typeof (Button))]
	internal class StoreTileButtonLock : MonoBehaviour
	{
		private HandleSceneTransition sceneTransitioner;
		private Animator animator;
		private Button button;
		private StringTooltipSource tooltipSource;
		private IAPStoreModel store;
		private FeatureLocks locks;
		private IStoreTileButton tileButton;
		/// <summary>
		/// Last tile Version seen by Update; it starts at 0, so a tile whose Version is still 0 is
		/// not checked again until that changes.
		/// </summary>
		private ulong cachedVersion;

		[SerializeField]
		private string availableTooltip = string.Empty;
		[SerializeField]
		private string noProductsTooltip = string.Empty;
		[SerializeField]
		private string lockedTooltip = string.Empty;
		[SerializeField]
		private string bulwarkedTooltip = string.Empty;

		/// <summary>
		/// The numeric values go to the animator's LockStatus parameter, so they must match the
		/// animator's states.
		/// </summary>
		private enum Status
		{
			Available = 0,
			Locked = 1,
			Bulwarked = 2,
			NoProducts = 3,
			DisabledByTutorial = 4
		}

		private void Start()
		{
			animator = GetComponent<Animator>();
			button = GetComponent<Button>();
			tooltipSource = GetComponent<StringTooltipSource>();
			sceneTransitioner = GetComponent<HandleSceneTransition>();

			Finder.FindOrThrow<AccountProvider>().Account.GetOne(out locks);
			store = Finder.FindOrThrow<IAPStoreModel>();
			tileButton = GetComponent<IStoreTileButton>();

			setAvailability();
		}

		private void Update()
		{
			if (tileButton.Version != cachedVersion)
			{
				cachedVersion = tileButton.Version;
				setAvailability();
			}
		}

		private IEnumerator showUnlockAnim()
		{
			while (!sceneTransitioner.FadeInComplete)
			{
				yield return null;
			}

			// The unlock animation pref is cleared only if arena solo is unlocked by now;
			// setAvailability then runs without the pref, so the tile can become available.
			if (locks != null && !locks.ArenaSoloLocked)
			{
				Prefs.ShowStoreArenaUnlockAnim.Set(false);
				setAvailability();
			}
		}

		private void setAvailability()
		{
			Status status = tileButton.Products.Any() ? Status.Available : Status.NoProducts;

			// Ticket tiles stay locked while arena solo is locked, and also while the unlock
			// animation is pending, so that the unlock can play once the fade-in finishes.
			if (status == Status.Available && tileButton.Category == StoreCategory.Tickets)
			{
				if ((locks != null && locks.ArenaSoloLocked) || Prefs.ShowStoreArenaUnlockAnim)
				{
					status = Status.Locked;

					if(Prefs.ShowStoreArenaUnlockAnim)
					{
						StartCoroutine(showUnlockAnim());
					}
				}
			}

			if (status == Status.Available)
			{
				// Bulwarked means every product needs real money and the IAP store is unavailable;
				// a tile with any non-real-money price stays usable.
				if (tileButton.Products.All(x => !x.HasNonRmtPrice) && !store.IsStoreAvailable)
				{
					status = Status.Bulwarked;
				}
				else if (tileButton.DisabledByTutorial)
				{
					status = Status.DisabledByTutorial;
				}
			}

			button.interactable = status == Status.Available;
			animator.SetInteger("LockStatus", (int)status);
			setTooltip(status);
		}

		private void setTooltip(Status status)
		{
			if (tooltipSource != null)
			{
				switch (status)
				{
					// DisabledByTutorial shows the available text even though the button is not
					// interactable.
					case Status.Available:
					case Status.DisabledByTutorial:
						tooltipSource.TooltipString = L.LT(availableTooltip);
						break;
					case Status.Bulwarked:
						tooltipSource.TooltipString = L.LT(bulwarkedTooltip);
						break;
					case Status.Locked:
						tooltipSource.TooltipString = L.LT(lockedTooltip);
						break;
					case Status.NoProducts:
						tooltipSource.TooltipString = L.LT(noProductsTooltip);
						break;
				}
			}
		}
	}
}
