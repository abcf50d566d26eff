/*
 * Event for lanterns received, tagged with a source string. The per-color counts go into a static
 * field, so each new event replaces the table that every reader sees, Sum included.
 */
using System.Collections.Generic;
using System.Linq;
using offlineChallenges;
using zen.enums;


namespace zen.src.challenges.definitions
{
	public class ReceiveLanternsEvent : OfflineChallenges.Event
	{
		public static Dictionary<Colors, int> LanternsRecieved;
		public readonly string Source;

		public ReceiveLanternsEvent(Dictionary<Colors, int> lanterns, string source) {
			LanternsRecieved = lanterns;
			this.Source = source;
		}

		public int Sum() => LanternsRecieved.Values.Sum();
	}
}
