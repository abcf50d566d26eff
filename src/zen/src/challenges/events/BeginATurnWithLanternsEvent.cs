/*
 * Event for the lanterns held when a turn begins; its per-color counts go into a static field
 * shared by every instance.
 */
using System.Collections.Generic;
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.events
{
	public class BeginATurnWithLanternsEvent : OfflineChallenges.Event
	{
		public static Dictionary<Colors, int> ColorCount;

		public BeginATurnWithLanternsEvent(Dictionary<Colors, int> colors) => ColorCount = colors;
	}
}
