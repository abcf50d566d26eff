/*
 * Marker event with no data; its type alone signals a tile played without rotation.
 */
using offlineChallenges;


namespace zen.src.challenges.events
{
	public class TilePlayedWithoutRotating : OfflineChallenges.Event { }
}
