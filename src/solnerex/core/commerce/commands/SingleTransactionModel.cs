using System.Collections.Generic;
using System.Linq;
using solnerex.core.archetypes;
using solnerex.core.commerce.singles;

namespace solnerex.core.commerce.commands {
/// <summary>
/// A pending deal in one archetype: CountToAdd copies to buy (positive) or to sell (negative),
/// priced through the singles prices. CurrencyToAdd is what the deal adds to the wallet.
/// </summary>
public class SingleTransactionModel : VersionedModel
{
	private readonly ArchetypeID archetypeID;
	private readonly SinglesProvider prices;
	private int countToAdd;

	public SingleTransactionModel(ArchetypeID archetypeID, SinglesProvider prices)
	{
		this.archetypeID = archetypeID;
		this.prices = prices;
	}

	public int CountToAdd
	{
		get { return countToAdd; }
		set
		{
			if(value != countToAdd)
			{
				countToAdd = value;
				markDirty();
			}
		}
	}

	/// <summary>
	/// The lines of the pending deal: buy prices while buying, sell prices while selling, none at zero.
	/// </summary>
	public IEnumerable<PriceInfo> Itemized
	{
		get { return itemized(countToAdd); }
	}

	public int CurrencyToAdd
	{
		get { return currencyToAdd(countToAdd); }
	}

	/// <summary>
	/// What one more copy costs; while selling it is the sale it undoes.
	/// </summary>
	public int NextBuyPrice
	{
		get { return currencyToAdd(countToAdd) - currencyToAdd(countToAdd + 1); }
	}

	/// <summary>
	/// What one copy less brings; while buying it is the purchase it undoes.
	/// </summary>
	public int NextSellPrice
	{
		get { return currencyToAdd(countToAdd - 1) - currencyToAdd(countToAdd); }
	}

	public int DefaultBuyPrice
	{
		get { return prices.GetDefaultBuyPrice(archetypeID); }
	}

	public int DefaultSellPrice
	{
		get { return prices.GetDefaultSellPrice(archetypeID); }
	}

	public override ulong Version
	{
		get { return base.Version + prices.Version; }
	}

	private IEnumerable<PriceInfo> itemized(int count)
	{
		if(count > 0)
			return prices.GetBuyPrices(archetypeID, (uint)count);
		if(count < 0)
			return prices.GetSellPrices(archetypeID, (uint)-count);
		return Enumerable.Empty<PriceInfo>();
	}

	private int currencyToAdd(int count)
	{
		int total = itemized(count).Sum(line => line.Cost);
		return count > 0 ? -total : total;
	}
}
}
