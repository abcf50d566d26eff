using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// The mouse left Target; bubbles up from there.
	/// </summary>
	public class MouseExitedEvent : BubbleEvent
	{
		public readonly Transform Target;

		public MouseExitedEvent(Transform target)
		{
			Target = target;
		}
	}
}
