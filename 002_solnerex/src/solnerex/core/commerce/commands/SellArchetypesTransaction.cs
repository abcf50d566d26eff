using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.commerce.singles;
using solnerex.core.session;
using solnerex.core.commerce.messages.outgoing;

namespace solnerex.core.commerce.commands {
/// <summary>
/// Sells the listed archetypes for the named currency: writes SellProducts and waits for the
/// server's ProductsSold or ProductSaleFailure, or a disconnect.
/// </summary>
public class SellArchetypesTransaction : Command, IFailable
{
	private readonly List<ArchetypeID> products;
	private readonly string currencyName;
	private ErrorInfo status;
	private bool waiting;

	public SellArchetypesTransaction(IEnumerable<PriceInfo> prices, string currencyName)
	{
		// The server takes one id per copy.
		this.products = prices.SelectMany(line => Enumerable.Repeat(line.ArchetypeID, (int)line.Quantity)).ToList();
		this.currencyName = currencyName;
	}

	public SellArchetypesTransaction(PriceInfo price, string currencyName) : this(new[] { price }, currencyName)
	{
	}

	public bool Success { get { return status.Succeeded; } }

	public ErrorInfo Status() { return status; }

	bool IFailable.Completed { get { return Completed; } }

	protected override IEnumerator execute()
	{
		SessionProvider session = SessionProvider.Find();
		session.AddListener<SessionProvider.Disconnected>(handle);
		session.AddListener<ProductsSold>(handle);
		session.AddListener<ProductSaleFailure>(handle);

		waiting = true;
		session.Write(new SellProducts(products, currencyName));
		while(waiting)
			yield return null;

		session.RemoveListener<SessionProvider.Disconnected>(handle);
		session.RemoveListener<ProductsSold>(handle);
		session.RemoveListener<ProductSaleFailure>(handle);
	}

	private void handle(SessionProvider.Disconnected evt)
	{
		status = ErrorInfo.DISCONNECTED;
		waiting = false;
	}

	private void handle(ProductsSold evt)
	{
		status = ErrorInfo.NONE;
		waiting = false;
	}

	private void handle(ProductSaleFailure evt)
	{
		status = CommerceErrorCodes.GetProductSaleFailed(evt);
		waiting = false;
	}
}
}
