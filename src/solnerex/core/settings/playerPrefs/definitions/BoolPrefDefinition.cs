/*
 * Boolean player-pref definition that chooses between an account-scoped and a system-scoped
 * setting. The two static factories differ only in the isAccountSetting flag they pass, and
 * createSetting uses that flag to pick which SimpleSettings builder makes the setting.
 */
namespace solnerex.core.settings.playerPrefs.definitions
{
    public class BoolPrefDefinition : PrefDefinition<bool>
    {
        #region Construction

        public BoolPrefDefinition(string key,
                                    bool isAccountSetting,
                                    bool defaultValue,
                                    ISetting<string> namespaceSetting = null)
                                    : base(key, isAccountSetting, defaultValue, save: null, namespaceSetting: namespaceSetting)
        {

        }
        #endregion

        #region Methods
        protected override PrefSetting<bool> createSetting()
        {
            PrefSetting<bool> setting;

            if (IsAccountSetting)
            {
                // The account branch does not use namespaceSetting, so that setting only affects
                // system prefs.
                setting = SimpleSettings.CreateAccountBool((Key), Default);
            }
            else
            {
                setting = SimpleSettings.CreateSystemBool(Key, Default, namespaceSetting);
            }

            return setting;
        }
        #endregion

        #region Statics

        public static BoolPrefDefinition UserPref(string key,
                                                   bool defaultValue,
                                                   ISetting<string> namespaceSetting = null)
        {
            // Passing true marks the setting as account-scoped.
            return new BoolPrefDefinition(key, true, defaultValue, namespaceSetting);

        }
        public static BoolPrefDefinition SystemPref(string key,
                                                    bool defaultValue,
                                                    ISetting<string> namespaceSetting = null)

        {
            // Passing false selects the system branch, which does use namespaceSetting.
            return new BoolPrefDefinition(key, false, defaultValue, namespaceSetting);
        }

        #endregion
    }


}
