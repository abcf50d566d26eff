/*
 * Specializes StatChangeAnimator to HydraStrength and adds no members.
 */
namespace cardinal.src.card
{
	public class StrengthChangeAnimator : StatChangeAnimator<HydraStrength>
	{
	}
}
