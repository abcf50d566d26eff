/*
 * Outgoing request written to the session, carrying the code to redeem in its JSON code field.
 */
namespace cardinal.src.store.messages.outgoing
{
    using JsonFx.Json;
    using core.data.JSON;

    [SolnerexJsonMessage(false)]
    public class RedeemCode
    {
        [JsonName("code")]
        public string Code;

        public RedeemCode(string code)
        {
            this.Code = code;
        }
    }
}
