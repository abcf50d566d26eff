/*
 * Versioned key lookup where Get reports through its bool and fills the string value.
 */
namespace solnerex.core.settings.config
{
	public interface IVersionedConfig : IVersionedModel
	{
		bool Get(string key, out string value);
	}
}
