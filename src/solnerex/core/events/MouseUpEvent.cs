using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// A mouse button came up after going down over Target; bubbles up from there.
	/// </summary>
	public class MouseUpEvent : BubbleEvent
	{
		public readonly Transform Target;

		public readonly MouseButton Button;

		public MouseUpEvent(Transform target, MouseButton button)
		{
			Target = target;
			Button = button;
		}
	}
}
