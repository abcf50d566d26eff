using UnityEngine;

namespace solnerex.core.ui.moz.cameraspace
{
	/// <summary>
	/// Camera variant of content. The listed base interfaces are already implied by IMozContent.
	/// </summary>
	public interface IMozCamSpaceContent : IMozContent, IMozScreenSpaceOccupier, IMozScreenSpacePositionable
	{
		/// <summary>
		/// The camera of this <see cref="IMozCamSpaceContent"/>.
		/// </summary>
		Camera ContentCamera { get; }
	}
}
