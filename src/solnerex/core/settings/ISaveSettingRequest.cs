/*
 * Lets callers poll a settings save request for completion and success.
 */
namespace solnerex.core.settings
{
	public interface ISaveSettingRequest
	{
		bool Completed { get; }
		bool Success { get; }
	}
}
