using solnerex.core.layout.screen;

namespace solnerex.core.ui.ugui.tooltips
{
	/// <summary>
	/// Marker Interface for creating an overriding RectTransformAnchor for all implemented subscribers
	/// </summary>
	public interface ITooltipAnchorOverride
	{
		RectAlignmentAnchor.Anchor Anchor { get; }
	}
}
