/*
 * Describes a float pref by its key, its default and an account-or-system flag. createSetting
 * turns that description into a PrefSetting through the SimpleSettings factories.
 */
using solnerex.core.settings.playerPrefs;
using UnityEngine;

namespace solnerex.core.settings.playerPrefs.definitions
{
	/// <summary>
	/// PlayerPref wrapper for <see cref="float"/> values.
	/// </summary>
	public class FloatPrefDefinition : PrefDefinition<float>
	{
		public FloatPrefDefinition( string key, bool isAccountSetting, float defaultValue, ISetting<string> namespaceSetting = null )
			: base( key, isAccountSetting, defaultValue, namespaceSetting: namespaceSetting )
		{
		}

		protected override PrefSetting<float> createSetting()
		{
			// The account branch calls CreateAccountFloat, which takes no namespace, so
			// namespaceSetting only matters for system settings.
			return IsAccountSetting
				? SimpleSettings.CreateAccountFloat( Key, Default )
				: SimpleSettings.CreateSystemFloat( Key, Default, namespaceSetting );
		}

		/// <summary>
		/// UserPref passes true, which marks the definition as an account setting.
		/// </summary>
		public static FloatPrefDefinition UserPref( string key, float defaultValue, ISetting<string> namespaceSetting = null ) 
		{
			return new FloatPrefDefinition( key, true, defaultValue, namespaceSetting );
		}

		public static FloatPrefDefinition SystemPref( string key, float defaultValue, ISetting<string> namespaceSetting = null )
		{
			return new FloatPrefDefinition( key, false, defaultValue, namespaceSetting );
		}
	}
}
