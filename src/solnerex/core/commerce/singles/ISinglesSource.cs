using System.Collections.Generic;
using solnerex.core.archetypes;
using solnerex.core.data.async;

namespace solnerex.core.commerce.singles {
/// <summary>
/// Where the prices for buying and selling single cards come from. SinglesProvider reads through
/// it, and its Version moves when the prices change.
/// </summary>
public interface ISinglesSource : IAsyncData, IVersionedModel
{
	IEnumerable<PriceInfo> GetBuyPrices(ArchetypeID id, uint count);

	IEnumerable<PriceInfo> GetSellPrices(ArchetypeID id, uint count);

	int GetDefaultBuyPrice(ArchetypeID id);

	int GetDefaultSellPrice(ArchetypeID id);
}
}
