using solnerex.core.match;

namespace zen.match {
	/// <summary>
	/// Read-only view of one seat's entities; it keeps the MutablePlayerEntities it was made from,
	/// so slots filled in later show through.
	/// </summary>
	public class PlayerEntities {
		private readonly MutablePlayerEntities source;

		public PlayerEntities(MutablePlayerEntities source) {
			this.source = source;
		}

		public EntityComponent Player { get { return source.Player; } }
		public EntityComponent Hand { get { return source.Hand; } }
		public EntityComponent LanternsWild { get { return source.LanternsWild; } }
		public EntityComponent LanternsWhite { get { return source.LanternsWhite; } }
		public EntityComponent LanternsBlue { get { return source.LanternsBlue; } }
		public EntityComponent LanternsRed { get { return source.LanternsRed; } }
		public EntityComponent LanternsGreen { get { return source.LanternsGreen; } }
		public EntityComponent LanternsBlack { get { return source.LanternsBlack; } }
		public EntityComponent LanternsOrange { get { return source.LanternsOrange; } }
		public EntityComponent LanternsPurple { get { return source.LanternsPurple; } }
		/// <summary>
		/// The seat's pile of that kind; NONE, and a pile not yet introduced, give null.
		/// </summary>
		public EntityComponent Get(PlayerPiles pile) {
			switch (pile) {
			case PlayerPiles.Hand: return source.Hand;
			case PlayerPiles.PointPile: return source.PointPile;
			case PlayerPiles.TokenPile: return source.TokenPile;
			case PlayerPiles.LanternPileBlack: return source.LanternsBlack;
			case PlayerPiles.LanternPileBlue: return source.LanternsBlue;
			case PlayerPiles.LanternPileGreen: return source.LanternsGreen;
			case PlayerPiles.LanternPileOrange: return source.LanternsOrange;
			case PlayerPiles.LanternPilePurple: return source.LanternsPurple;
			case PlayerPiles.LanternPileRed: return source.LanternsRed;
			case PlayerPiles.LanternPileWhite: return source.LanternsWhite;
			case PlayerPiles.LanternPileWild: return source.LanternsWild;
			default: return null;
			}
		}
	}
}
