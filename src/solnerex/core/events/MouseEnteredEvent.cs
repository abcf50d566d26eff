using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// The mouse came over Target; bubbles up from there.
	/// </summary>
	public class MouseEnteredEvent : BubbleEvent
	{
		public readonly Transform Target;

		public MouseEnteredEvent(Transform target)
		{
			Target = target;
		}
	}
}
