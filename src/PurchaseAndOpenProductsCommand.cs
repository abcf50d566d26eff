/*
 * Sends one request to buy and open a single product in a named currency, then suspends the
 * coroutine each frame until one of four session events arrives: a disconnect, a purchase failure,
 * an open failure or the opened items. Each handler records an ErrorInfo status and clears the
 * waiting flag, and execute then removes all four listeners. FailReason is set only by the two
 * server failure messages. Callers read Success or Status() once the command has completed.
 */
using System.Collections;
using System.Collections.Generic;

using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.products;
using solnerex.core.session;

using hydra.commerce;

// HACK
using OpenedError = solnerex.core.commerce.messages.incoming.ProductsOpenedFailure;
using OpenedItems = solnerex.core.commerce.messages.incoming.ProductsOpened;
using PurchaseError = solnerex.core.commerce.messages.incoming.ProductPurchaseFailure;


public class PurchaseAndOpenProductsCommand : Command, IFailable {

	/// <summary>
	/// Cast to ErrorInfo when the session disconnects, so a disconnect is reported as this numeric
	/// code rather than as a server message.
	/// </summary>
	private const int DisconnectedErrorCode = 2110001;

	// Dependencies from Constructor:

	private readonly int currency;
	private readonly ArchetypeID product;

	public ErrorInfo Status() { return status; }
	public bool Success { get { return status.Succeeded; } }

	// Failure value
	public LocalizableText FailReason { get; private set; }

	// Private instance data:

	private ErrorInfo status;

	/// <summary>
	/// Polled by execute once per frame, and any of the four handlers clears it. There is no
	/// timeout, so the loop runs until one of those events fires.
	/// </summary>
	private bool waiting;

	// End instance data.

	public PurchaseAndOpenProductsCommand(int currency, ArchetypeID product) {
		this.currency = currency;
		this.product = product;
	}

	bool IFailable.Completed { get { return Completed; } }

	protected override IEnumerator execute() {

		// resolved based on 'currency' value type.
		string hackyCurrency = HACKY_CurrencyLookup.GetCurrencyName(currency);

		SessionProvider sessionProvider = DataProvider.Get<SessionProvider>();

		// Listeners are registered before the Write so that a response arriving right away is not
		// missed.
		sessionProvider.AddListener<SessionProvider.Disconnected>(handle);
		sessionProvider.AddListener<PurchaseError>(handle);
		sessionProvider.AddListener<OpenedError>(handle);
		sessionProvider.AddListener<OpenedItems>(handle);

		sessionProvider.Write(new solnerex.core.commerce.messages.outgoing.PurchaseAndOpenProducts(hackyCurrency, new ArchetypeID[] { product }, new ArchetypeID[0]));

		this.waiting = true;

		while (waiting) {
			yield return null;
		}

		// Removing the listeners after the loop keeps later session messages from changing this
		// command's status.
		sessionProvider.RemoveListener<SessionProvider.Disconnected>(handle);
		sessionProvider.RemoveListener<PurchaseError>(handle);
		sessionProvider.RemoveListener<OpenedError>(handle);
		sessionProvider.RemoveListener<OpenedItems>(handle);
	}

	private void handle(SessionProvider.Disconnected evt) {
		// FailReason is not set here, unlike in the two server failure handlers.
		this.status = (ErrorInfo)DisconnectedErrorCode;
		this.waiting = false;
	}

	private void handle(OpenedError evt) {
		this.status = CommerceErrorCodes.GetProductOpenFailed(evt);
		this.waiting = false;
		this.FailReason = evt.Error;
	}

	private void handle(PurchaseError evt) {
		this.status = CommerceErrorCodes.GetProductPurchaseFailed(evt);
		this.waiting = false;
		this.FailReason = evt.Error;
	}

	private void handle(OpenedItems evt) {
		// ErrorInfo.NONE marks success, and Success reads status.Succeeded.
		this.status = ErrorInfo.NONE;
		this.waiting = false;
	}

}
