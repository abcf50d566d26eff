using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.archetypes;
using JsonFx.Json;

namespace solnerex.core.commerce.messages.outgoing {
/// <summary>
/// Outgoing request to open owned products, named by their archetype IDs.
/// </summary>
[SolnerexJsonMessage]
public class OpenProductsByArchetypeID
{
    [JsonName("products")]
    public List<ArchetypeID> Products;

    public OpenProductsByArchetypeID(List<ArchetypeID> products)
    {
        Products = products;
    }
}
}
