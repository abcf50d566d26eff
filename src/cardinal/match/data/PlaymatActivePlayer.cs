/*
 * Holds the active player's account ID with a version that starts at 1. The version rises only
 * when a different ID is assigned, so assigning the same ID again signals no change.
 */
using solnerex.core.account;
using solnerex.core.data.composition;

namespace cardinal.match.data
{
	public class PlaymatActivePlayer : DataComponent, IVersionedModel
	{
		private AccountID _ActivePlayer;
		private ulong     version = 1;

		public AccountID ActivePlayer
		{
			get { return _ActivePlayer; }
			set
			{
				if(ActivePlayer == value)
					return;
				_ActivePlayer = value;
				version++;
			}
		}

		public ulong Version { get { return version; } }
	}
}
