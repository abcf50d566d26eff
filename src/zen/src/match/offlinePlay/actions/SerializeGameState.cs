using System.Collections.Generic;
using System.Linq;
using solnerex.core.account;
using solnerex.core.match.messages;
using offlinePlay.offlineActions;
using offlinePlay.offlineEntities;
using zen.attributes;
using zen.enums;

namespace zen.src.match.offlinePlay.actions
{
	public class SerializeGameState : OfflineAction
	{
		OfflineEntity playmat;

		public SerializeGameState (OfflineEntity playmat)
		{
			this.playmat = playmat;
		}

		/// <summary>
		/// Sends the game as the server sends its state: the playmat with all under it, and the
		/// accounts of its players, those playing at this device first: no account the client is
		/// logged in with sits at an offline match, so it views the match from the first one.
		/// </summary>
		public override IEnumerable<OfflineAction> execute ()
		{
			yield return new OfflineMessageAction(new SerializedGameState
			{
				Entities = playmat.Serialize(),
				PlayerAccounts = playmat.Children.OfType<OfflinePlayerEntity>().OrderBy(player => player is IOfflineAIPlayer).Select(player => player.AccountID).ToArray(),
			});
		}
	}
}
