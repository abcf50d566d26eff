using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;


namespace solnerex.core.commerce.messages.incoming {
/// <summary>
/// Server reply when a sale went through: the archetypes sold, one id per copy.
/// </summary>
[SolnerexJsonMessage(false)]
public class ProductsSold : NetworkMessageEvent 
{
    [JsonName("products")]
    public List<solnerex.core.archetypes.ArchetypeID> Products;
  }
}
