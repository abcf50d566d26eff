using solnerex.core.account;

namespace solnerex.core.settings.playerPrefs
{
	public interface IAccountPrefFormatter : IVersionedModel
	{
		bool Initialized { get; }	//	Whether the current account is initialized or not
		/// <summary>
		/// Check Initialized first, because the key depends on the current account.
		/// </summary>
		string AccountPrefKey(string baseKey);	//	Format the input pref key as an account-specific pref key
	}
}
