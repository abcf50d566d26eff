using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.commerce.singles;
using solnerex.core.session;
using hydra.commerce;
using hydra.commerce.commands;

namespace solnerex.core.commerce.commands {
/// <summary>
/// Buys the listed archetypes with the named currency: writes PurchaseProducts and waits for the
/// server's ProductsPurchased or ProductPurchaseFailure, or a disconnect.
/// </summary>
public class PurchaseArchetypesTransaction : Command, IFailable
{
	private readonly List<ArchetypeID> products;
	private readonly string currencyName;
	private ErrorInfo status;
	private bool waiting;

	public PurchaseArchetypesTransaction(IEnumerable<PriceInfo> prices, string currencyName)
	{
		// The server takes one id per copy.
		this.products = prices.SelectMany(line => Enumerable.Repeat(line.ArchetypeID, (int)line.Quantity)).ToList();
		this.currencyName = currencyName;
	}

	public PurchaseArchetypesTransaction(PriceInfo price, string currencyName) : this(new[] { price }, currencyName)
	{
	}

	public PurchaseArchetypesTransaction(int currency, IEnumerable<ArchetypeID> archetypes)
	{
		this.products = archetypes.ToList();
		this.currencyName = HACKY_CurrencyLookup.GetCurrencyName(currency);
	}

	public bool Success { get { return status.Succeeded; } }

	public ErrorInfo Status() { return status; }

	bool IFailable.Completed { get { return Completed; } }

	protected override IEnumerator execute()
	{
		SessionProvider session = SessionProvider.Find();
		session.AddListener<SessionProvider.Disconnected>(handle);
		session.AddListener<ProductsPurchased>(handle);
		session.AddListener<ProductPurchaseFailure>(handle);

		waiting = true;
		session.Write(new PurchaseProducts(products, currencyName));
		while(waiting)
			yield return null;

		session.RemoveListener<SessionProvider.Disconnected>(handle);
		session.RemoveListener<ProductsPurchased>(handle);
		session.RemoveListener<ProductPurchaseFailure>(handle);
	}

	private void handle(SessionProvider.Disconnected evt)
	{
		status = ErrorInfo.DISCONNECTED;
		waiting = false;
	}

	private void handle(ProductsPurchased evt)
	{
		status = ErrorInfo.NONE;
		waiting = false;
	}

	private void handle(ProductPurchaseFailure evt)
	{
		status = CommerceErrorCodes.GetProductPurchaseFailed(evt);
		waiting = false;
	}
}
}
