/*
 * Defines two plain enums numbered from zero, one for endpoints and one for flavors.
 */
namespace zen.src.prefabs
{
	public enum ZenKabbageEndPoints
	{
		Deck, Bank, Dedications, Pond, Hand, Lanterns
	};

	public enum ZenKabbageFlavors
	{
		/// <summary>
		/// Values are sequential and not bit values: Player1 to Player4 are 0 to 3, and Gift is 15.
		/// </summary>
		Player1, Player2, Player3, Player4, Projectile, Token, Rotation, StrongRipple, WeakRipple, Points, Phone,
		//Dangers
		DontAnimate, Important, VeryImportant, ExtraImportant,
		//Information and specific package states
		Gift,
	}
}
