/*
 * Closes a purchase dialog when a CloseRequest event reaches its transform, first storing the
 * requested product and hard-currency choice on the model through SetNewPurchase, then closing the
 * required Dialog.
 */
using UnityEngine;
using solnerex.core.archetypes;
using solnerex.core.events;
using cardinal.src.dialogs;
using cardinal.src.store.data;

namespace cardinal.src.store {
	[RequireComponent (typeof(Dialog))]
	public class PurchaseDialogController : Subscriber<PurchaseDialogData> {
		public class CloseRequest : BubbleEvent {
			public readonly bool UseHardCurrency;
			public readonly ArchetypeID Product;

			public CloseRequest(ArchetypeID product, bool useHardCurrency) {
				this.Product = product;
				this.UseHardCurrency = useHardCurrency;
			}
		}

		Dialog dialog;

		public PurchaseDialogController() {
		}

		override protected void start() {
			this.dialog = base.GetComponent<Dialog>();
			
			// The listener added here is removed in onDestroy with the same handler, so the two
			// calls must stay paired.
			base.transform.AddListener<CloseRequest>(handleCloseRequest);
		}

		override protected void onDestroy() {
			base.transform.RemoveListener<CloseRequest>(handleCloseRequest);
		}

		void handleCloseRequest(CloseRequest evt) {
			this.model.SetNewPurchase(evt.Product, evt.UseHardCurrency);
			this.dialog.Close();
		}
	}
}
