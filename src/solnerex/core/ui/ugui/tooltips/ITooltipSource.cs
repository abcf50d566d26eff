namespace solnerex.core.ui.ugui.tooltips
{
	/// <summary>
	/// Represents a source of content for a tooltip.
	/// </summary>
	/// <remarks>
	/// These sources may not 100% function as <see cref="IMozSource"/> types, but they are similar.
	/// Importantly, a tooltip shows on a PRESS, not on any kind of "standard" pointer enter / pointer exit interaction.
	/// Thus, it's implied that if a <see cref="ITooltipSource"/> is currently pressed, that the same source is showing
	/// a tooltip (perhaps redundant).
	/// </remarks>
	public interface ITooltipSource : IGameObject
	{
		object Data { get; }
		MonoBounds Bounds { get; }
		/// <summary>
		/// The lowercase name matches Unity's Behaviour.isActiveAndEnabled, so a MonoBehaviour
		/// implementer already satisfies it.
		/// </summary>
		bool isActiveAndEnabled { get; }
		ulong Version { get; }
	}
}
