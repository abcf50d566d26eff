using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Occurs when the user first presses the mouse at a given Transform.
	/// </summary>
	public class DownEvent : solnerex.core.input.transforms.TransformPressEvent
	{
		/// <summary>
		/// Adds nothing to the base; the type alone marks the first press.
		/// </summary>
		public DownEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
