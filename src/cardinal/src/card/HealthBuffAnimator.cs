/*
 * Applies the buff animation triggers to a card's health attribute.
 */
namespace cardinal.src.card
{
	public class HealthBuffAnimator : BuffAnimator<HydraHealth>
	{
		
	}
}
