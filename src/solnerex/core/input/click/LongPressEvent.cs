/*
 * Shared base for the long-press start and end events; it adds nothing to TransformPressEvent.
 */
using UnityEngine;

namespace solnerex.core.input.click
{
	public class LongPressEvent : solnerex.core.input.transforms.TransformPressEvent
	{
		public LongPressEvent( Press press, Transform transform ):
			base( press, transform )
		{
		}
	}
}
