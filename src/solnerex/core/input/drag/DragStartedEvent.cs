using UnityEngine;

namespace solnerex.core.input.drag
{
	/// <summary>
	/// Occurs when a press that began at a Transform starts dragging.
	/// </summary>
	public class DragStartedEvent : solnerex.core.input.transforms.TransformPressEvent
	{
		public DragStartedEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
