/*
 * Platform info: the current platform as text and as a number, a default platform number, and
 * platform names.
 */
namespace solnerex.core.platform
{
	public interface IPlatformUtil
	{
		string CurrentPlatformAsString { get; }
		string[] Platforms { get; }
		uint CurrentPlatform { get; }
		uint DefaultPlatform { get; }
	}
}
