using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Vehicle for determining the screen area that will be taken up by something if that something is made root at a root screen position. This interface is necessary for notifying the MozManager that a change has occurred that requires repositioning.
	/// </summary>
	public interface IMozScreenSpaceOccupier
	{
		/// <summary>
		/// Measures the area for a hypothetical root position, so callers can test positions before
		/// moving.
		/// </summary>
		ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition);
	}
}
