using offlineChallenges;
using zen.enums;
using zen.src.states;
using zen.dtos;

namespace zen.src.challenges.events
{
	/// <summary>
	/// A marker event carrying no data.
	/// </summary>
	public class TileRotatedEvent : OfflineChallenges.Event { }
}
