/*
 * Describes an int pref by its key, its default and an account-or-system flag. createSetting turns
 * that description into a PrefSetting through the SimpleSettings factories.
 */
using solnerex.core.settings.playerPrefs;

namespace solnerex.core.settings.playerPrefs.definitions
{
	/// <summary>
	/// PlayerPref wrapper for <see cref="int"/> values.
	/// </summary>
	public class IntPrefDefinition : PrefDefinition<int>
	{
		public IntPrefDefinition( string key, bool isAccountSetting, int defaultValue, ISetting<string> namespaceSetting = null )
			: base( key, isAccountSetting, defaultValue, namespaceSetting: namespaceSetting )
		{
		}

		protected override PrefSetting<int> createSetting()
		{
			// The account branch calls CreateAccountInt, which takes no namespace, so
			// namespaceSetting only matters for system settings.
			return IsAccountSetting
				? SimpleSettings.CreateAccountInt( Key, Default )
				: SimpleSettings.CreateSystemInt( Key, Default, namespaceSetting );
		}

		public static IntPrefDefinition UserPref( string key, int defaultValue, ISetting<string> namespaceSetting = null ) 
		{
			return new IntPrefDefinition( key, true, defaultValue, namespaceSetting );
		}

		/// <summary>
		/// SystemPref passes false, so createSetting builds a plain system setting.
		/// </summary>
		public static IntPrefDefinition SystemPref( string key, int defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new IntPrefDefinition( key, false, defaultValue, namespaceSetting );
		}
	}
}
