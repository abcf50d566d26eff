using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.attributes;

namespace solnerex.core.commerce {
/// <summary>
/// The wallet as the server keeps it: each currency is the signed-in account's attribute whose key
/// is the currency's name, so the wallet arrives with the login and follows the account's pushed
/// attribute changes. The wallet component is built by the factory on first use.
/// </summary>
public class WargWalletSource : VersionedModel, IWalletSource
{
	private readonly AccountProvider accountProvider;
	private readonly IWalletFactory factory;
	private readonly Dictionary<int, CurrencyWallet> currencies = new Dictionary<int, CurrencyWallet>();
	private WalletComponent wallet;
	private ulong seen;

	public WargWalletSource(AccountProvider accountProvider, IWalletFactory factory)
	{
		this.accountProvider = accountProvider;
		this.factory = factory;
	}

	public bool Initialized { get { return accountProvider.Initialized; } }

	public WalletComponent Wallet { get { return wallet ?? (wallet = factory.Create(this)); } }

	public ICurrencyWallet Get(int currencyName)
	{
		CurrencyWallet currency;
		if (!currencies.TryGetValue(currencyName, out currency))
			currencies[currencyName] = currency = new CurrencyWallet(accountProvider, currencyName);
		return currency;
	}

	/// <summary>
	/// Nothing to send; the currencies come with the account.
	/// </summary>
	public void Request() {}

	/// <summary>
	/// Moves when the account is replaced or any currency handed out changes.
	/// </summary>
	public override ulong Version
	{
		get
		{
			ulong now = accountProvider.Version;
			foreach (var currency in currencies.Values)
				now += currency.Version;
			if (now != seen)
			{
				seen = now;
				markDirty();
			}
			return base.Version;
		}
	}

	/// <summary>
	/// One currency, read from the account each time; none is held while no account is signed in.
	/// </summary>
	private class CurrencyWallet : ICurrencyWallet
	{
		private readonly AccountProvider accountProvider;

		public CurrencyWallet(AccountProvider accountProvider, int currencyName)
		{
			this.accountProvider = accountProvider;
			CurrencyName = currencyName;
		}

		public int CurrencyName { get; private set; }

		private IAttribute attribute
		{
			get { return accountProvider.Initialized ? accountProvider.Account.Attributes.GetAttribute(CurrencyName) : null; }
		}

		public int GetValue()
		{
			var held = attribute;
			return held == null || held.Value == null ? 0 : (int)held.Value;
		}

		public ulong Version
		{
			get
			{
				var held = attribute;
				return held == null ? 0 : held.Version;
			}
		}
	}
}
}
