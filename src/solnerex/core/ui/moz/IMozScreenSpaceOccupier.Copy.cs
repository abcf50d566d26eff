using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Represents a MOZ-capable UI element that occupies a certain area on the screen (typically, a background panel)
	/// that MOZ content may want to be aware of so as to not obstruct.
	/// </summary>
	public interface IMozScreenSpaceOccupier
	{
		/// <summary>
		/// Get the area it occupies on the screen given the position of this occupier's root position
		/// </summary>
		/// <param name="rootScreenPosition">A new screen position of this occupier's root position.</param>
		ScreenRect GetScreenAreaOccupiedAtRootPosition(Vector2 rootScreenPosition);
	}
}
