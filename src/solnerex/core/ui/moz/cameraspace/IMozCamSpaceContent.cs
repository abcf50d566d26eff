/*
 * Moz content rendered through a camera, which it exposes.
 */
using UnityEngine;

namespace solnerex.core.ui.moz.cameraspace
{
	public interface IMozCamSpaceContent : IMozContent, IMozScreenSpaceOccupier, IMozScreenSpacePositionable	{
		Camera ContentCamera {get;}
	}
}
