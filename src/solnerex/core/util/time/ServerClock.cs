using System;

namespace solnerex.core.util.time
{
	/// <summary>
	/// Clock that gets the time from the server instead of the device.
	/// </summary>
	public static class ServerClock
	{
		private static TimeSpan? serverTimeDifferential = null;

		/// <summary>
		/// The server time, as measured in UTC.
		/// </summary>
		public static DateTime CurrentServerTime
		{
			get
			{
				// SetTime must run first. Until then the offset has no value and .Value throws
				// InvalidOperationException.
				return DateTime.UtcNow + serverTimeDifferential.Value;
			}
		}

		/// <summary>
		/// Set the time that the server believes is current in terms of UTC.
		/// </summary>
		/// <param name="utcServerTime">Server time.</param>
		public static void SetTime(long utcServerTime)
		{
			// Only the first call fixes the offset, and later server times are ignored. Example:
			// server 12:00:05 against device 12:00:00 stores +5 s.
			if (!serverTimeDifferential.HasValue)
			{
				var serverTimeInUtc = UnixTimeUtil.DateTimeFromMilliseconds(utcServerTime);
				var deviceTimeInUtc = DateTime.UtcNow;

				serverTimeDifferential = serverTimeInUtc - deviceTimeInUtc;
			}
		}
	}
}
