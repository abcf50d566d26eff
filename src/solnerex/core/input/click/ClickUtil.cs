using UnityEngine;

namespace solnerex.core.input.click
{
	/// <summary>
	/// Tests on presses shared by click handlers.
	/// </summary>
	public static class ClickUtil
	{
		/// <summary>
		/// The left mouse button, or the first finger of a touch.
		/// </summary>
		public static bool IsPrimaryPress(this Press press)
		{
			MousePress mouse = press as MousePress;
			if(mouse != null)
			{
				return mouse.Button == MouseButton.Left;
			}
			TouchPress touch = press as TouchPress;
			return touch != null && touch.FingerID == 0;
		}

		public static bool IsPrimaryPress(this PressEvent evt)
		{
			return IsPrimaryPress(evt.Press);
		}

		/// <summary>
		/// True when the press moved further than slop between the two positions.
		/// </summary>
		public static bool IsSloppy(Vector2 down, Vector2 up, float slop)
		{
			return Vector2.Distance(down, up) > slop;
		}

		/// <summary>
		/// A released press that moved no further than the click slop and was down no longer than the
		/// click timeout.
		/// </summary>
		public static bool IsClick(this Press press, IClickConfig config)
		{
			if(!press.Up.HasValue)
			{
				return false;
			}
			InputSample up = press.Up.Value;
			return !IsSloppy(press.Down.Position, up.Position, config.ClickSlop) &&
				up.UnscaledTime - press.Down.UnscaledTime <= config.ClickTimeout;
		}

		/// <summary>
		/// The press has moved from where it went down, more up or down than sideways.
		/// </summary>
		public static bool IsDraggingVertically(this Press press)
		{
			Vector2 delta = press.Current.Position - press.Down.Position;
			return Mathf.Abs(delta.y) > Mathf.Abs(delta.x);
		}
	}
}
