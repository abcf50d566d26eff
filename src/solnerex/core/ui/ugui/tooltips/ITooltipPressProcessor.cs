namespace solnerex.core.ui.ugui.tooltips
{
	/// <summary>
	/// Interface that represents an object that can process presses (touch or mouse down/up events)
	/// for tooltip presentation.
	/// </summary>
	/// <remarks>
	/// It's possible that the API could be made leaner: at least one of <see cref="CurrentTooltip"/> and <see cref="TooltipIsTouch"/>
	/// could be removed. They are practically always set at the same time. <see cref="TooltipAge"/> could feasibly be
	/// moved elsewhere, as well, because a tooltip presenter could always request this information on its own.
	/// </remarks>
	public interface ITooltipPressProcessor : IVersionedModel
	{
		/// <summary>
		/// Time in seconds elapsed since the current press started.  Not relevant (value undefined) if <see cref="CurrentTooltip"/> is null.
		/// </summary>
		float TooltipAge { get; }

		/// <summary>
		/// Whether the current press is a touch input (versus a mouse input); not relevant (value undefined) if
		/// <see cref="CurrentTooltip"/> is null.
		/// </summary>
		bool TooltipIsTouch { get; }

		/// <summary>
		/// The value of <see cref="ITooltipSource"/> corresponding to a press that has been held for more than the tooltip
		/// threshold, or null otherwise.
		/// </summary>
		ITooltipSource CurrentTooltip { get; }
	}
}
