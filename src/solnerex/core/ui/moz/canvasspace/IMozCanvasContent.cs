/*
 * Moz content rendered on a Unity Canvas, which it exposes.
 */
using UnityEngine;

namespace solnerex.core.ui.moz.canvasspace
{
	public interface IMozCanvasContent : IMozContent, IMozScreenSpaceOccupier, IMozScreenSpacePositionable
	{
		Canvas ContentCanvas { get; }
	}
}
