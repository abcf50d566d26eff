using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Vehicle for positioning rectangular screen areas.
	/// </summary>
	public interface IMozScreenSpacePositionable
	{
		/// <summary>
		/// Only positioning; size comes from IMozScreenSpaceOccupier.
		/// </summary>
		void SetRootScreenPosition(Vector2 newRootScreenPosition);
	}
}
