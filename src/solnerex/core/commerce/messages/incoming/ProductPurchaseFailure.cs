/*
 * Message event reporting a failed purchase, carrying a localizable error text.
 */
using core.data.JSON;
using JsonFx.Json;


namespace solnerex.core.commerce.messages.incoming {
[SolnerexJsonMessage(false)]
public class ProductPurchaseFailure : NetworkMessageEvent 
{
    [JsonName("error")]
    public solnerex.core.localization.LocalizableText Error;
  }
}
