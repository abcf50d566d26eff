namespace solnerex.core.settings.playerPrefs.definitions
{
	/// <summary>
	/// System PlayerPref wrapper for a <see cref="string"/> kept encrypted with the given password. Reads
	/// as empty while nothing is stored.
	/// </summary>
	public class EncryptedStringPrefDefinition : PrefDefinition<string>
	{
		private readonly string password;

		public EncryptedStringPrefDefinition( string key, string password, ISetting<string> scopeToken = null )
			: base( key, false, string.Empty, namespaceSetting: scopeToken )
		{
			this.password = password;
		}

		protected override PrefSetting<string> createSetting()
		{
			return new EncryptedSetting( Key, password, namespaceSetting );
		}

		public static EncryptedStringPrefDefinition SystemPref( string key, string password, ISetting<string> scopeToken = null )
		{
			return new EncryptedStringPrefDefinition( key, password, scopeToken );
		}
	}
}
