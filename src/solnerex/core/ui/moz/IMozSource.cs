using solnerex.core.data.composition;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// Represents a screen-space source for a MOZ which will activate (or query) content to present data.
	/// </summary>
	public interface IMozSource 
	{
		/// <summary>
		/// Get the screen-space rectangle itcurrently occupies on a game screen.
		/// </summary>
		/// <returns></returns>
		ScreenRect GetCurrentScreenRect();

		/// <summary>
		/// Data to be queried and provided to the Moz content.
		/// Should not be null if the Moz source provided to a <see cref="IMozContentFactory"/> is valid.
		/// </summary>
		DataComposition SourceData { get; }
	}
}
