/*
 * Sends a sale of archetypes to the server and keeps the outcome as an ErrorInfo, the same way the
 * purchase transaction does but with SellProducts and the sale replies. Status and Success hold
 * the result only once execute has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.commerce.singles;
using solnerex.core.session;
using solnerex.core.session.commands;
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

	/// <summary>
	/// Two lines, A with Quantity 2 and B with Quantity 1, give the products A, A, B.
	/// </summary>
	public SellArchetypesTransaction(IEnumerable<PriceInfo> prices, string currencyName)
	{
		// The server takes one id per copy.
		this.products = prices.SelectMany(line => Enumerable.Repeat(line.ArchetypeID, (int)line.Quantity)).ToList();
		this.currencyName = currencyName;
	}

	/// <summary>
	/// A single line is wrapped in a one-element array and expanded the same way.
	/// </summary>
	public SellArchetypesTransaction(PriceInfo price, string currencyName) : this(new[] { price }, currencyName)
	{
	}

	public bool Success { get { return status.Succeeded; } }

	public ErrorInfo Status() { return status; }

	bool IFailable.Completed { get { return Completed; } }

	protected override IEnumerator execute()
	{
		var write = new WriteToSessionAndAwaitResponse<ProductsSold, ProductSaleFailure>(SessionProvider.Find(), new SellProducts(products, currencyName));
		yield return write;
		// A failure reply becomes PRODUCT_SALE_FAILED carrying the server's error key, and any
		// other result but success becomes DISCONNECTED.
		if (write.ResponseResult == SessionResponseResult.Success)
			status = ErrorInfo.NONE;
		else if (write.ResponseResult == SessionResponseResult.Failure)
			status = CommerceErrorCodes.GetProductSaleFailed(write.FailureResponse);
		else
			status = ErrorInfo.DISCONNECTED;
	}
}
}
