using UnityEngine;

namespace solnerex.core.events
{
	/// <summary>
	/// A click that came within MouseManager.DoubleClickDuration of the previous click on the same object.
	/// </summary>
	public class DoubleClickEvent : MouseClickEvent
	{
		public DoubleClickEvent(Transform target, MouseButton button) : base(target, button)
		{
		}
	}
}
