/*
 * Describes a string pref by its key, its default and an account-or-system flag. createSetting
 * turns that description into a PrefSetting through the SimpleSettings factories.
 */
using solnerex.core.settings.playerPrefs;

namespace solnerex.core.settings.playerPrefs.definitions
{
	/// <summary>
	/// PlayerPref wrapper for <see cref="string"/> values.
	/// </summary>
	public class StringPrefDefinition : PrefDefinition<string>
	{
		public StringPrefDefinition( string key, bool isAccountSetting, string defaultValue, ISetting<string> namespaceSetting = null )
			: base ( key, isAccountSetting, defaultValue, namespaceSetting: namespaceSetting )
		{
		}

		protected override PrefSetting<string> createSetting()
		{
			// The account branch calls CreateAccountString, which takes no namespace, so
			// namespaceSetting only matters for system settings.
			return IsAccountSetting
				? SimpleSettings.CreateAccountString( Key, Default )
				: SimpleSettings.CreateSystemString( Key, Default, namespaceSetting );
		}

		/// <summary>
		/// UserPref passes true, which marks the definition as an account setting.
		/// </summary>
		public static StringPrefDefinition UserPref( string key, string defaultValue, ISetting<string> namespaceSetting = null ) 
		{
			return new StringPrefDefinition( key, true, defaultValue, namespaceSetting );
		}

		public static StringPrefDefinition SystemPref( string key, string defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new StringPrefDefinition( key, false, defaultValue, namespaceSetting );
		}
	}
}
