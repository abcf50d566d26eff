using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Occurs when a Press that previously triggered a LongPressStarted event is released.
	/// Will not occur if LongPressStarted was not called because the Press was not held down for the necessary time.
	/// </summary>
	public class LongPressEndedEvent : LongPressEvent
	{
		/// <summary>
		/// Adds no data; handlers tell the end from the start only by the event type.
		/// </summary>
		public LongPressEndedEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
