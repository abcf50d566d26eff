/*
 * Network message event listing product archetype IDs and newly sent archetypes, plus two maps
 * keyed by archetype ID: nested price attributes and banner info.
 */
using System.Collections.Generic;
using core.data.JSON;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using JsonFx.Json;

[SolnerexJsonMessage(false)]
public class AvailableProducts : NetworkMessageEvent
{
    [JsonName("availableProducts")]
    public ArchetypeID[] Products;

    [JsonName("newArchetypes")]
    public Archetype[] NewArchetypes;

    /// <summary>
    /// Starts as an empty dictionary, so a newly constructed message has a usable map.
    /// </summary>
    [JsonName("priceMap")]
    public Dictionary<ArchetypeID, IAttribute<IAttribute<int?>[]>> PriceMap =
            new Dictionary<ArchetypeID, IAttribute<IAttribute<int?>[]>>();

    [JsonName("archetypeProperties")]
    public Dictionary<ArchetypeID, ProductBannerInfo> BannerArchetypes =
            new Dictionary<ArchetypeID, ProductBannerInfo>();
}
