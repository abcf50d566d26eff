using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.archetypes;
using JsonFx.Json;

namespace solnerex.core.commerce.messages.outgoing {
/// <summary>
/// Outgoing request to buy products with the named currency and open them at once.
/// </summary>
[SolnerexJsonMessage]
public class PurchaseAndOpenProducts
{
    [JsonName("purchaseType")]
    public string PurchaseType;
    [JsonName("products")]
    public List<ArchetypeID> Products;
    [JsonName("selections")]
    public List<ArchetypeID> Selections;

    public PurchaseAndOpenProducts(string purchaseType, ArchetypeID[] products, ArchetypeID[] selections)
    {
        PurchaseType = purchaseType;
        Products = new List<ArchetypeID>(products);
        Selections = new List<ArchetypeID>(selections);
    }
}
}
