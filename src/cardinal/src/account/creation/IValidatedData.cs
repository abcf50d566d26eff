/*
 * Data that can report whether it currently passes validation.
 */
namespace cardinal.src.account.creation
{
	public interface IValidatedData
	{
		bool Valid { get; }
	}
}
