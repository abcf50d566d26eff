namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Represents a handler for MOZ start / stop events.
	/// Event handlers can provide some UI-state management functionality based on MOZ sources starting / stopping.
	/// </summary>
	/// <remarks>
	/// This interface could theoretically be replaced by IEventHandlerInScreen. However, there is some utility in 
	/// being able to call out "Moz" explicitly.
	/// One downside is that this interface doesn't guarantee mutual participation between a source and handler.
	/// There are cases where MOZ state is set without any interaction from any source; an example is tooltips which
	/// depend on action state rather than an active press.
	/// </remarks>
	public interface IMozEventHandler
	{
		/// <summary>
		/// Start and stop may not arrive in matched pairs. MOZ state can change with no source
		/// involved, as with action-driven tooltips.
		/// </summary>
		void OnMozStarted(IMozSource source);
		void OnMozStopped(IMozSource source);
	}
}
