using UnityEngine;
using zen.data;

namespace zen.match.data {
	/// <summary>
	/// A seat at the table: the objects under it show the player at this index, -1 for none.
	/// </summary>
	public class PlayerOrientationObject : MonoBehaviour {
		public int PlayerIndex = -1;

		/// <summary>
		/// The seat of the player here counted from the viewing player's, 0 to 3, as ZenEndPoints
		/// counts it; -1 when no player sits here.
		/// </summary>
		public int RelativeOrientation {
			get {
				var entities = solnerex.core.Finder.FindOrThrow<ZenMatchData>().Entities;
				if (PlayerIndex < 0 || PlayerIndex >= entities.Players.Length)
					return -1;
				int orientation = entities.Players[PlayerIndex].Player.GetOne<PlayerData>().Orientation;
				return (orientation - entities.Player1.Player.GetOne<PlayerData>().Orientation + 4) % 4;
			}
		}
	}
}
