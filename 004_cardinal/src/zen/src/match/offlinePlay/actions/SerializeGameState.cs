using System.Collections.Generic;
using solnerex.core.account;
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
		/// Yields nothing, so running this action produces no follow-up actions and leaves the
		/// playmat untouched.
		/// </summary>
		public override IEnumerable<OfflineAction> execute ()
		{
			yield break;
		}
	}
}
