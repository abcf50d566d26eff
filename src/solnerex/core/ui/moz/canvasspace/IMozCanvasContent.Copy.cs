using UnityEngine;

namespace solnerex.core.ui.moz.canvasspace
{
	/// <summary>
	/// Canvas variant of content. The listed base interfaces are already implied by IMozContent.
	/// </summary>
	public interface IMozCanvasContent : IMozContent, IMozScreenSpaceOccupier, IMozScreenSpacePositionable
	{
		/// <summary>
		/// The canvas of this <see cref="IMozCanvasContent"/>.
		/// </summary>
		Canvas ContentCanvas { get; }
	}
}
