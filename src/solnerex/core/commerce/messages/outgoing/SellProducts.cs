using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.archetypes;
using JsonFx.Json;

namespace solnerex.core.commerce.messages.outgoing {
/// <summary>
/// Outgoing sale request: one archetype id per copy sold, for the named currency.
/// </summary>
[SolnerexJsonMessage]
public class SellProducts
{
    [JsonName("products")]
    public List<ArchetypeID> Products;
    [JsonName("currency")]
    public string Currency;

    public SellProducts(List<ArchetypeID> products, string currency)
    {
        Products = products;
        Currency = currency;
    }
}
}
