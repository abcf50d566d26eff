/*
 * Two permit matching modes, ALL and ANY, with ALL as 0.
 */
namespace cardinal.src.commerce.permits
{
	public enum PermitType
	{
		ALL,
		ANY
	}
}
