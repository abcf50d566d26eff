/*
 * Versioned model that derives an account-specific pref key from a base key and reports
 * initialization.
 */
namespace solnerex.core.settings.playerPrefs {
    public interface IAccountPrefFormatter : IVersionedModel {
        bool Initialized { get; }
        string AccountPrefKey(string baseKey);
    }
}
