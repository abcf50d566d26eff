/*
 * Names the piles each player holds; NONE is first, so it is zero and the default value.
 */
namespace zen.match
{
	public enum PlayerPiles
	{
		NONE,
		Hand,
		PointPile,
		TokenPile,
		LanternPileBlack,
		LanternPileBlue,
	    LanternPileGreen,
	    LanternPileOrange,
	    LanternPilePurple,
	    LanternPileRed,
	    LanternPileWhite,
	    LanternPileWild,
	}
}
