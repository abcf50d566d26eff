namespace solnerex.core.settings.serverSettings
{
	/// <summary>
	/// Looks up by the integer key the server sends. A key may match no setting.
	/// </summary>
	public interface IServerSettingQuerySource<T>
	{
		/// <summary>
		/// Gets the server setting corresponding to the provided key, if any are found
		/// </summary>
		ServerSetting<T> GetServerSettingByKey(int key);
	}
}
