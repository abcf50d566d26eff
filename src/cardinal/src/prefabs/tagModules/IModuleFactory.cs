/*
 * Creates tag modules, either new or parsed from a string, with a success flag for parsing.
 */
namespace cardinal.src.prefabs.tagModules
{
	public interface IModuleFactory
	{
		TagModule Create();

		bool TryParse(string value, out TagModule module);
	}
}
