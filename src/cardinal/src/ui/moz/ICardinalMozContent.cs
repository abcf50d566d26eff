/*
 * Canvas content that exposes its hangers and sets an integer animation mode.
 */
using solnerex.core.ui.moz.canvasspace;

namespace cardinal.src.ui.moz
{
	public interface ICardinalMozContent : IMozCanvasContent
	{
		CardinalMozHangers Hangers { get; }

        void SetAnimationMode(int mode);
	}
}
