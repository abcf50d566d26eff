/*
 * Marker event with no data; its type alone signals a tile rotation.
 */
using offlineChallenges;
using zen.enums;

namespace zen.src.challenges.events
{
	public class TileRotatedEvent : OfflineChallenges.Event { }
}
