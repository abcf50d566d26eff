/*
 * Read-only view that forwards Down, Current and Up to its mutable source, so it reflects later
 * changes to that press.
 */
using System;

namespace solnerex.core.input
{
	public abstract class Press : System.IComparable<Press>
	{
		readonly MutablePress source;

		internal Press(MutablePress source)
		{
			this.source = source;
		}

		public InputSample Down
		{
			get
			{
				return this.source.Down;
			}
		}

		public InputSample Current
		{
			get
			{
				return this.source.Current;
			}
		}

		public InputSample? Up
		{
			get
			{
				return this.source.Up;
			}
		}

		/// <summary>
		/// Sorts by down time first. On a tie, an ended press sorts before an ongoing one:
		/// true.CompareTo(false) is 1, and negating it gives -1. If both have ended, the earlier up
		/// time comes first.
		/// </summary>
		int IComparable<Press>.CompareTo (Press other)
		{
			int result = this.source.Down.UnscaledTime.CompareTo(other.Down.UnscaledTime);
			if(result == 0)
			{
				result = -this.source.Up.HasValue.CompareTo(other.Up.HasValue);
			}
			if(result == 0 &&
			   this.source.Up != null &&
			   other.Up != null)
			{
				result = this.source.Up.Value.UnscaledTime.CompareTo(other.Up.Value.UnscaledTime);
			}
			return result;
		}
	}
}
