using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Occurs when a Press has been down for a period of time that is considered a long press.
	/// When this event is fired the user is still pressing down.
	/// </summary>
	public class LongPressStartedEvent : LongPressEvent
	{
		/// <summary>
		/// Carries the same press and transform as the base event, nothing more.
		/// </summary>
		public LongPressStartedEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
