using System;

namespace solnerex.core.wargServer
{
	/// <summary>
	/// A point in the game server's time: milliseconds since the Unix epoch, UTC.
	/// </summary>
	public struct WargTime : IEquatable<WargTime>, IComparable<WargTime>
	{
		private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public readonly long milliseconds;

		private WargTime(long milliseconds)
		{
			this.milliseconds = milliseconds;
		}

		public static WargTime FromMilliseconds(long milliseconds)
		{
			return new WargTime(milliseconds);
		}

		/// <summary>
		/// The device clock's time now; a session's ServerTimeNow() follows the server's clock.
		/// </summary>
		public static WargTime now
		{
			get { return new WargTime((long)(DateTime.UtcNow - epoch).TotalMilliseconds); }
		}

		public DateTime AsUtcTime
		{
			get { return epoch.AddMilliseconds(milliseconds); }
		}

		public DateTime AsLocalTime
		{
			get { return AsUtcTime.ToLocalTime(); }
		}

		public static TimeSpan operator -(WargTime a, WargTime b)
		{
			return TimeSpan.FromMilliseconds(a.milliseconds - b.milliseconds);
		}

		public static WargTime operator +(WargTime a, TimeSpan b)
		{
			return new WargTime(a.milliseconds + (long)b.TotalMilliseconds);
		}

		public static WargTime operator -(WargTime a, TimeSpan b)
		{
			return new WargTime(a.milliseconds - (long)b.TotalMilliseconds);
		}

		public static bool operator ==(WargTime a, WargTime b) { return a.milliseconds == b.milliseconds; }
		public static bool operator !=(WargTime a, WargTime b) { return a.milliseconds != b.milliseconds; }
		public static bool operator <(WargTime a, WargTime b) { return a.milliseconds < b.milliseconds; }
		public static bool operator >(WargTime a, WargTime b) { return a.milliseconds > b.milliseconds; }
		public static bool operator <=(WargTime a, WargTime b) { return a.milliseconds <= b.milliseconds; }
		public static bool operator >=(WargTime a, WargTime b) { return a.milliseconds >= b.milliseconds; }

		public bool Equals(WargTime other)
		{
			return milliseconds == other.milliseconds;
		}

		public override bool Equals(object obj)
		{
			return obj is WargTime && Equals((WargTime)obj);
		}

		public override int GetHashCode()
		{
			return milliseconds.GetHashCode();
		}

		public int CompareTo(WargTime other)
		{
			return milliseconds.CompareTo(other.milliseconds);
		}

		public override string ToString()
		{
			return AsUtcTime.ToString("u");
		}

		/// <summary>
		/// The time as the player's local time, in the given format and culture.
		/// </summary>
		public string ToString(string format, IFormatProvider provider)
		{
			return AsLocalTime.ToString(format, provider);
		}

		/// <summary>
		/// The month of the time, UTC, from 1 to 12.
		/// </summary>
		public int Month
		{
			get { return AsUtcTime.Month; }
		}

		/// <summary>
		/// The year of the time, UTC, in the given calendar.
		/// </summary>
		public int GetYear(System.Globalization.Calendar calendar)
		{
			return calendar.GetYear(AsUtcTime);
		}

		/// <summary>
		/// The same day and time of day the given number of months later, UTC.
		/// </summary>
		public WargTime AddMonths(int months)
		{
			return new WargTime((long)(AsUtcTime.AddMonths(months) - epoch).TotalMilliseconds);
		}
	}
}
