using solnerex.core.layout.screen;
using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Represents a MOZ-capable UI element that can reposition itself onscreen.
	/// </summary>
	public interface IMozScreenSpacePositionable
	{
		/// <summary>
		/// Request the screen position of this MOZ content be set to this new root screen position
		/// </summary>
		/// <param name="newRootScreenPosition">A new screen position of this MOZ content's root position.</param>
		void SetRootScreenPosition(Vector2 newRootScreenPosition);
	}
}
