/*
 * Asks the server for newly awarded entitlements and shows the result. execute registers a
 * listener, sends GetEntitlements and polls once per frame until handle stores the reply or 15
 * seconds pass, with a spinner open the whole time. Depending on the reply it shows an error, or a
 * dialog listing the awarded product names with an image. It then refreshes the stories of those
 * products and acknowledges the entitlements on LandingModel. handle and execute share the waiting
 * and award fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.landing;
using cardinal.src.prefabs;
using cardinal.src.ui.commands;
using core.data.JSON;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.util;
using solnerex.u5bundles.bundles;
using hydra.attributes;
using hydra.enums;
using UnityEngine;

namespace cardinal.src.entitlements {
	public class ShowEntitlementsAwarded : Command {
		/// <summary>
		/// Seconds, compared against Time.time.
		/// </summary>
		private const float TIMEOUT = 15;
		/// <summary>
		/// Asset key of the image shown in the awarded dialog.
		/// </summary>
		private const string SPRITE = "crdl_01_740_deckart_avatar_deckcrop_png"; 

		private bool waiting;
		/// <summary>
		/// Stays null if no reply arrives before the timeout.
		/// </summary>
		private entitlements.messages.incoming.EntitlementsAwarded award;

		public ShowEntitlementsAwarded() {

		}

	    protected override IEnumerator execute() {
			var session = Finder.FindOrThrow<solnerex.core.session.SessionProvider>();

			ShowSpinner spinner = new ShowSpinner(0);
			// The spinner is started directly rather than yielded, so it stays open while this
			// coroutine waits; it is closed further down.
			spinner.Execute();

			waiting = true;
			// The listener is registered before the request is written, so a fast reply is not
			// missed.
			session.AddListener<entitlements.messages.incoming.EntitlementsAwarded>(handle);
			session.Write(new entitlements.messages.outgoing.GetEntitlements());

			// Deadline example: starting at Time.time 100, the loop gives up on the first frame
			// after 115.
			float timout = Time.time + TIMEOUT;

			while (waiting) {
				yield return null;
				if (Time.time > timout) {
					waiting = false;
				}
			}
			// Removed on both the reply path and the timeout path, so a late reply is ignored.
			session.RemoveListener<entitlements.messages.incoming.EntitlementsAwarded>(handle);

			yield return spinner.CloseAndWait();

			// Errors are checked in order: no reply, then a non-empty Status, then an attached
			// error object. Only a reply with none of these goes on to the success path.
			if (award == null) {
				yield return new ShowError("entitlements.error.title", "entitlements.error.clientTimeout");
			}
			else if (!String.IsNullOrEmpty(award.Status)) {
				// The status text is itself used as a localization key.
				yield return new ShowError("entitlements.error.title", L.LT("entitlements.error.wargError", L.LT(award.Status)));
			}
			else if (award.DenuvoError != null) {
				yield return
						new ShowError("entitlements.error.title",
								L.LT("entitlements.error.denuvoError", award.DenuvoError.Reason.ReasonDetails.DisplayText));
			}
			else {

				// When no products are awarded, no dialog is shown, but the entitlements are still
				// acknowledged below.
				if (award.Products != null && award.Products.Count > 0) {

					Archetypes archetypes = Finder.FindOrThrow<Archetypes>();

					var productStrings = new List<String>(award.Products.Count);
					var products = new List<HydraProductData>(award.Products.Count);


					foreach (var productID in award.Products) {
						ArchetypeComponent component;
						// Unknown IDs are logged and skipped, so they appear in neither list.
						if (archetypes.All.TryGetValue(productID, out component)) {
							string name = component.GetOne<NameLookup>().Name;

							LocalizedString subtitle = (LocalizedString)component.GetAttribute<LocalizableText>(HydraAttributes.HydraSubtitle).Value;
							if (!String.IsNullOrEmpty((string)subtitle)) {
								// When a subtitle exists, the name and subtitle are merged by the
								// item format string.
								name = L.LT("entitlementsAwarded.message.itemFormat", name, subtitle.DisplayText);
							}
							productStrings.Add(name);

							HydraProductData data;
							// A product without HydraProductData is still listed in the dialog but
							// is not refreshed.
							if (component.TryGetOne(out data)) {
								products.Add(data);
							}

						}
						else { 
							Debug.LogError("Could not find Entitlement product: " + productID);
						}
					}

					if (productStrings.Count > 0) {
						// Names are joined one per line, for example "A,\nB".
						string message = StringUtil.JoinString(productStrings, ",\n");

						var data = MessageDialog.Create(new LocalizedString("entitlementsAwarded.title"), new LocalizedString("entitlementsAwarded.message", message), MessageDialog.OpenSounds.DEFAULT, true, new LocalizedString("common.dialog.ok"));

						var spriteRequest = AssetRequester.Find().Get<Texture2D>(SPRITE, RequestPriority.Immediate);
						// Waits frame by frame for the image; a null request skips the wait.
						while (spriteRequest != null && !spriteRequest.Completed) {
							yield return null;
						}

						// The sprite is null when the request is missing or did not load;
						// SpriteData is added either way.
						Sprite texture = spriteRequest == null ||
								spriteRequest.State != AssetRequestStates.Loaded
										? null
										: Sprite.Create(spriteRequest.Asset, new Rect(0, 0, spriteRequest.Asset.width, spriteRequest.Asset.height), Vector2.zero);

						data.Add(new SpriteData(texture));

						foreach (var step in new ShowDialog(Finder.FindOrThrow<CommonDialogs>().GetDialog((StringStruct)"Entitlements"), data)) {
							yield return step;
						}
					}

					if (products.Count > 0) {
						// Runs only after the dialog command has finished.
						yield return new PostEntitlementRefresh(products);
					}
				}
				// Error paths never reach this line, so only a successful reply is acknowledged.
				Finder.FindOrThrow<LandingModel>().AcknowledgeEntitlements();
			}
		}

		/// <summary>
		/// Stores the reply before clearing waiting, so the loop sees award once it exits.
		/// </summary>
		private void handle(entitlements.messages.incoming.EntitlementsAwarded msg) {
			award = msg;
			waiting = false;
		}
	}
}
