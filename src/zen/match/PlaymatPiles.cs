/*
 * Names the shared playmat piles: tiles, tile deck, present, colored lantern piles and one pile
 * for each dedication kind, with NONE as zero.
 */
namespace zen.match
{
	public enum PlaymatPiles
	{
		NONE,
		Tiles,
		TileDeck,
		Present,

	    LanternPileBlack,
	    LanternPileBlue,
	    LanternPileGreen,
	    LanternPileOrange,
	    LanternPilePurple,
	    LanternPileRed,
	    LanternPileWhite,
		DedicationPileFourOfAKind,
		DedicationPileOneOfEach,
		DedicationPileThreePair,
		DedicationPileFullHouse,
		DedicationPileFiveOfAKind,
		DedicationPileFiveUnique,
	    /// <summary>
	    /// LanternPileWild comes after the dedication piles, not with the other lantern piles.
	    /// </summary>
	    LanternPileWild,
	}
}
