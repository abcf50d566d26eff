using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Occurs when the user presses down on and releases the mouse at the same Transform.
	/// </summary>
	public class ClickedEvent : UpEvent
	{
		/// <summary>
		/// Number of clicks in a row, as passed by whoever raises the event.
		/// </summary>
		public int Consecutive { get; private set; }

		public ClickedEvent( Press press, Transform transform, int consecutive ):
			base( press, transform )
		{
			Consecutive = consecutive;
		}
	}
}
