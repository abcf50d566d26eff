/*
 * Pairs a field name with an untyped value for form analytics.
 */
namespace cardinal.src.account.creation
{
	public interface IFormAnalytics
	{
		string Name { get; }

		object Value { get; }
	}
}
