/*
 * A command that shows one promo code type to the player. It waits up to 15 seconds, with a
 * spinner, until the provider has loaded and holds a code of that type, then opens that type's
 * promo dialog with the code and a localized product link. Choosing the first button copies the
 * code and shows a redeem message, whose second button opens a localized redeem link. Every text
 * and link key is built by inserting the code type into a fixed format.
 */
using System;
using cardinal.src.crossMarketing.data;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.data.composition;
using cardinal.src.ui.commands;
using System.Collections;

namespace cardinal.src.crossMarketing.commands {
	public class ShowPromoCode : Command {
		private string codeType = "DoomWolf";

		private string redeemHeaderFormat = "promocode.{0}.redeem.header";
		private string redeemBodyFormat = "promocode.{0}.redeem.body";
		private string redeemButtonGoFormat = "promocode.{0}.redeem.button.go";
		private string redeemButtonNoThanksFormat = "promocode.{0}.redeem.button.nothanks";
		private string redeemCodeURLFormat = "promocode.{0}.redeem.url";
		private string associatedProductUTLFormat = "promocode.{0}.product.url";

		public ShowPromoCode(string promoCodeType) : base() {
			codeType = promoCodeType;
		}

		protected override IEnumerator execute() {
			PromoCodesProvider codes = Finder.FindOrThrow<PromoCodesProvider>();

			{
				// On timeout the command logs an error and stops without showing any dialog.
				IFailable init = waitForCode(codes).WithSpinner().InterruptAfter(15f);
				yield return init;

				if(init.Status().Failed) {
					UnityEngine.Debug.LogError("Timeout while getting promo codes.");
					yield break;
				}
			}

			{
				CommonDialogs dialogs = Finder.FindOrThrow<CommonDialogs>();

				// GetCode may return null, so a fallback is used because PromoCodeData rejects
				// null.
				string code = codes.GetCode(codeType) ?? Guid.Empty.ToString();
				DialogReturnData result = new DialogReturnData();

				{
					DataComposition data = new DataComposition(
						new PromoCodeData(code),
						new URLData(L.LT(string.Format(associatedProductUTLFormat, codeType))),
						result
					);
					yield return new ShowDialog(dialogs.GetDialog("Promo " + codeType), data);
				}

				// The dialog writes the clicked button index into the shared result object passed
				// in the composition.
				if(result.ClickedButtonIndex == 0) {
					Clipboard.SetText(code, false);

					DataComposition message = MessageDialog.Create(
						string.Format(redeemHeaderFormat, codeType),
						string.Format(redeemBodyFormat, codeType),
						true,
						string.Format(redeemButtonNoThanksFormat, codeType),
						string.Format(redeemButtonGoFormat, codeType)
					);

					yield return new ShowDialog(dialogs.MessagePrefab, message);

					if(message.GetOne<DialogReturnData>().ClickedButtonIndex == 1) {
						string url = L.LT(string.Format(redeemCodeURLFormat, codeType));
						UnityEngine.Application.OpenURL(url);
					}
				}
			}
		}

		private IEnumerator waitForCode(PromoCodesProvider codes) {
			if(!codes.Initialized) {
				yield return new LoadAsyncData(codes);
			}

			// Polls every frame; if the server never sends this type, the wait ends only at the
			// 15-second interrupt.
			while(!codes.HasCode(codeType)) {
				yield return null;
			}
		}
	}
}
