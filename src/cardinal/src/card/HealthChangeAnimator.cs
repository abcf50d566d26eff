/*
 * Specializes StatChangeAnimator to HydraHealth and adds no members.
 */
namespace cardinal.src.card
{
	public class HealthChangeAnimator : StatChangeAnimator<HydraHealth>
	{
	}
}
