/*
 * Client action carrying a localizable text and a player account ID, which JsonFx serializes under
 * the keys text and playerID.
 */
using JsonFx.Json;
using solnerex.core.eventTriggers.clientActions;
using solnerex.core.localization;

using solnerex.core.account;

namespace cardinal.src.WIP.hydra.tutorials
{
    public class HydraEmote : ClientAction
    {
        [JsonName("text")]
		public readonly LocalizableText Text;
		[JsonName("playerID")]
		public readonly AccountID PlayerID;
		
		public HydraEmote(LocalizableText text, AccountID playerID)
		{
			this.Text = text;
			this.PlayerID = playerID;
		}
	}
}
