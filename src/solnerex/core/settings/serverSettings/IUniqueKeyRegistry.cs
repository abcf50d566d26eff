namespace solnerex.core.settings.serverSettings
{
	/// <summary>
	/// Keys are meant to be unique across settings. Each call records one key-setting pair.
	/// </summary>
	public interface IUniqueKeyRegistry
	{
		/// <summary>
		/// Used for creating a registry of unique server keys that each setting belongs to.
		/// </summary>
		/// <param name="key">The server-sent key ID for the setting</param>
		/// <param name="setting">The setting, whose key will belong to the registry</param>
		void registerKey(int key, ISettingDefinition setting);
	}
}
