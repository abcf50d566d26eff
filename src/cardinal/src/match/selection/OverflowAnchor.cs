using UnityEngine;

namespace cardinal.src.match.selection
{
	/// <summary>
	/// A place in the scene where the overflow prompt hangs for a pile (OverflowUI.RegisterAnchor).
	/// </summary>
	public class OverflowAnchor : MonoBehaviour
	{
		/// <summary>
		/// Where a card presented at this anchor is placed.
		/// </summary>
		public GlobalTransform GetTransform()
		{
			return new GlobalTransform(transform);
		}
	}
}
