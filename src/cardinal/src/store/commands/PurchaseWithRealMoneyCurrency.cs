/*
 * Runs an in-app-store purchase as a command while holding off scene changes. The constructor
 * subscribes to the scene-change endorser. Execute sets the social status to in-store, steps
 * through an IAPStorePurchase and saves its status. It then clears the delay, resets the social
 * status and unsubscribes. Any scene-change request handled in the meantime waits frame by frame
 * until the purchase ends.
 */
using System.Collections.Generic;
using cardinal.src.dialogs;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.endorsement;
using solnerex.iap.store;
using hydra.attributes;
using JsonFx.Json;
using UnityEngine;


namespace cardinal.src.store.commands
{
	/// <summary>
	/// JsonName attributes map the JSON fields country_code and country_name onto these members.
	/// </summary>
	public class GeoIPData
	{
		[JsonName("country_code")]
		public string CountryCode;

		[JsonName("country_name")]
		public string CountryName;
	}

	/// <summary>
	/// Marked obsolete as an error, so any use fails to compile; its execute only fills in fixed
	/// values.
	/// </summary>
	[System.Obsolete("Don't use this yet, it doesn't do anything.", true)]
	public class GetGeoIPData : Command
	{
		public GeoIPData Data { get; private set; }

		protected override System.Collections.IEnumerator execute()
		{
			Data = new GeoIPData() { CountryCode = "USA", CountryName = "United States" };
			yield break;
		}
	}

	public class PurchaseWithRealMoneyCurrency : Command, IFailable, IRequestHandler<SceneChangeRequest>
	{
		private readonly HydraProductData product;
		private bool delaySceneChange = true;
		private ErrorInfo status;

		public PurchaseWithRealMoneyCurrency(HydraProductData product)
		{
			this.product = product;
			Finder.FindOrThrow<SceneChangeEndorser>().Subscribe(this);
		}

		public ErrorInfo Status()
		{
			return status;
		}

		protected override System.Collections.IEnumerator execute()
		{
			IAPStoreModel store = Finder.FindOrThrow<IAPStoreModel>();
			cardinal.src.social.provider.components.UpdateSocialStatus social = Finder.FindOrThrow<cardinal.src.social.provider.components.UpdateSocialStatus>();
			social.RichStatusOverride = cardinal.src.social.data.RichStatus.InStore;
			// The nested command's enumerator is driven by hand here, with each step yielded so
			// the outer coroutine waits for it.
			IFailable command = new IAPStorePurchase(store, product);
			System.Collections.IEnumerator steps = command;
			while (steps.MoveNext()) {
				yield return steps.Current;
			}
			// The status is only set after the purchase finishes; before then, Status() returns
			// the unset field.
			status = command.Status();
			// Clearing this flag releases any scene change waiting in Handle.
			delaySceneChange = false;
			social.RichStatusOverride = cardinal.src.social.data.RichStatus.NONE;

			Finder.FindOrThrow<SceneChangeEndorser>().Unsubscribe(this);
		}

		System.Collections.IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest request)
		{
			// Yields once per frame until the purchase completes.
			while (delaySceneChange) {
				yield return null;
			}
		}

		bool IFailable.Completed { get { return Completed; } }
	}
}
