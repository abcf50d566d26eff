using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// A mouse button came up over the same object it went down on; bubbles up from there.
	/// </summary>
	public class MouseClickEvent : MouseUpEvent
	{
		public MouseClickEvent(Transform target, MouseButton button) : base(target, button)
		{
		}
	}
}
