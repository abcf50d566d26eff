using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// A mouse button went down over Target; bubbles up from there.
	/// </summary>
	public class MouseDownEvent : BubbleEvent
	{
		public readonly Transform Target;

		public readonly MouseButton Button;

		public MouseDownEvent(Transform target, MouseButton button)
		{
			Target = target;
			Button = button;
		}
	}
}
