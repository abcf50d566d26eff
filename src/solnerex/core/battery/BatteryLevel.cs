using UnityEngine;

namespace solnerex.core.battery
{
	/// <summary>
	/// The device battery as the engine reports it.
	/// </summary>
	public static class BatteryLevel
	{
		/// <summary>
		/// True while the battery is being charged.
		/// </summary>
		public static bool IsCharging()
		{
			return SystemInfo.batteryStatus == BatteryStatus.Charging;
		}

		/// <summary>
		/// The charge left, from 0 (empty) to 1 (full); a device without a battery counts as full.
		/// </summary>
		public static float GetPercent()
		{
			float level = SystemInfo.batteryLevel;
			return level < 0f ? 1f : level;
		}
	}
}
