using UnityEngine;

namespace solnerex.core.ui.moz
{
	/// <summary>
	/// An <see cref="IMozContentPositionOffsetSource"/> is used to request a Moz content instance
	/// to move from its default position based on its source or its own preferences.
	/// </summary>
	public interface IMozContentPositionOffsetSource
	{
		/// <summary>
		/// The position is passed by ref, so adjust it in place. Leaving it untouched keeps the
		/// default position.
		/// </summary>
		void OffsetContentScreenPosition(IMozContent mozContent, IMozSource source, ref Vector2 contentScreenPosition);
	}
}
