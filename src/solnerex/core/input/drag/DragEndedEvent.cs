using UnityEngine;

namespace solnerex.core.input.drag
{
	/// <summary>
	/// Occurs when a dragged press that began at a Transform is released.
	/// </summary>
	public class DragEndedEvent : solnerex.core.input.transforms.TransformPressEvent
	{
		public DragEndedEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
