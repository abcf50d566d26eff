using UnityEngine;

namespace solnerex.core.input.multitouch
{
	public static class GestureUtil
	{
		/// <summary>
		/// The angle in degrees of the line from second to first, against the x axis.
		/// </summary>
		public static float GetAngle(Vector2 first, Vector2 second)
		{
			Vector2 r = first - second;
			return Mathf.Atan2(r.y, r.x) * Mathf.Rad2Deg;
		}
	}
}
