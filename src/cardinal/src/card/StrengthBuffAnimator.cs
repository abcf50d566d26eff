/*
 * Applies the buff animation triggers to a card's strength attribute.
 */
namespace cardinal.src.card
{
	public class StrengthBuffAnimator : BuffAnimator<HydraStrength>
	{
		
	}
}
