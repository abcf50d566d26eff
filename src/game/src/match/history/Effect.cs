/*
 * Match history effect kinds: UNKNOWN is 0, then Kill to Shackle are 1 to 4.
 */
namespace game.src.match.history
{
	public enum Effect {	UNKNOWN = 0, Kill, Damage, Heal, Shackle }
}
