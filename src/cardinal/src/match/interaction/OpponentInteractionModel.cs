using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.match;

namespace cardinal.src.match.interaction
{
	/// <summary>
	/// The last entity each player was reported to interact with (InteractedWithAThingEffect), and
	/// the interaction's flavor. Clearing with close set ignores every later report (the match ended).
	/// </summary>
	public class OpponentInteractionModel : VersionedModel
	{
		public class PlayerInteraction
		{
			public EntityID LastInteracted;
			public string Flavor;
		}

		private readonly Dictionary<AccountID, PlayerInteraction> players = new Dictionary<AccountID, PlayerInteraction>();
		private bool closed;

		/// <summary>
		/// An account with no report yet gets an empty entry.
		/// </summary>
		public PlayerInteraction this[AccountID player]
		{
			get
			{
				PlayerInteraction result;
				if (!players.TryGetValue(player, out result))
				{
					result = new PlayerInteraction();
					players.Add(player, result);
				}
				return result;
			}
		}

		public void ProcessMessage(InteractedWithAThingEffect effect)
		{
			if (closed)
			{
				return;
			}
			PlayerInteraction interaction = this[effect.AccountID];
			interaction.LastInteracted = effect.EntityID;
			interaction.Flavor = effect.Flavor;
			markDirty();
		}

		public void Clear(bool close)
		{
			closed |= close;
			players.Clear();
			markDirty();
		}
	}
}
