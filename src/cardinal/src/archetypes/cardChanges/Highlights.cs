/*
 * Card attributes that can be highlighted, with NONE as the first value (0).
 */
namespace cardinal.src.archetypes.cardChanges
{
	public enum Highlights
	{
		NONE,
		Cost,
		Unique,
		Title,
		Type,
		Power,
		Health,
		GameText,
		LeftAttribute,
		RightAttribute,
		Rarity
	}
}
