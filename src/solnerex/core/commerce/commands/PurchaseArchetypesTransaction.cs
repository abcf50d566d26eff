/*
 * Sends a purchase of archetypes to the server and keeps the outcome as an ErrorInfo. The
 * constructors build the products list, and execute writes PurchaseProducts and waits for the
 * reply. Status and Success hold the result only once execute has finished, since status is set
 * only at its end.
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

	/// <summary>
	/// Each priced line adds its archetype once per copy, so a line for A with Quantity 3 gives A,
	/// A, A.
	/// </summary>
	public PurchaseArchetypesTransaction(IEnumerable<PriceInfo> prices, string currencyName)
	{
		// The server takes one id per copy.
		this.products = prices.SelectMany(line => Enumerable.Repeat(line.ArchetypeID, (int)line.Quantity)).ToList();
		this.currencyName = currencyName;
	}

	public PurchaseArchetypesTransaction(PriceInfo price, string currencyName) : this(new[] { price }, currencyName)
	{
	}

	/// <summary>
	/// The archetypes are sent as listed, with no expansion, and the integer currency is turned
	/// into its name through HACKY_CurrencyLookup.
	/// </summary>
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
		var write = new WriteToSessionAndAwaitResponse<ProductsPurchased, ProductPurchaseFailure>(SessionProvider.Find(), new PurchaseProducts(products, currencyName));
		yield return write;
		// Any result that is neither Success nor Failure is reported as DISCONNECTED.
		if (write.ResponseResult == SessionResponseResult.Success)
			status = ErrorInfo.NONE;
		else if (write.ResponseResult == SessionResponseResult.Failure)
			status = CommerceErrorCodes.GetProductPurchaseFailed(write.FailureResponse);
		else
			status = ErrorInfo.DISCONNECTED;
	}
}
}
