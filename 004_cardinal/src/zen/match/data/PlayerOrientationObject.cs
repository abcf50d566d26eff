using UnityEngine;

namespace zen.match.data {
	/// <summary>
	/// A seat at the table: the objects under it show the player at this index, -1 for none.
	/// </summary>
	public class PlayerOrientationObject : MonoBehaviour {
		public int PlayerIndex = -1;
	}
}
