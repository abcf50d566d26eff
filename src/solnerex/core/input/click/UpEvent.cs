using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Occurs when the user releases a press that started at a Transform, regardless of where the user has
	/// dragged the press to.
	/// </summary>
	/// <remarks>
	/// This event does not indicate whether or not the release occurred over the same Transform as the press started
	/// on. This event also doesn't indicate the release could be a part of a Click (Press starts and ends with no
	/// dragging in between).
	/// If UpEvent indicators are needed that indicate whether or not a release was over the original Transform,
	/// they should be created.
	/// If the state of the object changes on an UpEvent, it should be implemented with caution since if dragging occurred,
	/// the user will likely expect the object to return to its original state.
	/// </remarks>
	public class UpEvent : solnerex.core.input.transforms.TransformPressEvent
	{
		/// <summary>
		/// Only the press and the transform where it began are stored; nothing here records where
		/// the release happened or whether dragging occurred.
		/// </summary>
		public UpEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
