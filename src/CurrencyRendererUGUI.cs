/*
 * Shows one currency's balance in a uGUI Text. Subclasses pick the currency, and Start asks the
 * wallet to load. Update then polls the wallet each frame and rewrites the label only when the
 * currency's version changes.
 */
using cardinal.src.localization;
using solnerex.core.commands;
using solnerex.core.commerce;
using solnerex.core.data.async;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public abstract class CurrencyRendererUGUI : MonoBehaviour
{
	protected Text label;
	WalletProvider wallet;
	LocaleProvider localeProvider;
	ICurrencyWallet currency;
	ulong cached;

	protected abstract int getCurrencyName();

	void Awake()
	{
		label = GetComponent<Text>();
		label.text = null;
	}

	void Start()
	{
		wallet = solnerex.core.Finder.FindOrThrow<WalletProvider>();
		solnerex.core.Finder.FindOrThrow<CommandExecutor>().Execute(new LoadAsyncData(wallet));

		solnerex.core.Finder.TryFind(out localeProvider);
	}

	/// <summary>
	/// Drops the currency handle whenever the wallet is not initialized and fetches it again once
	/// it is. Resetting cached to 0 means a non-zero version seen afterwards triggers a redraw.
	/// </summary>
	void Update()
	{
		if (wallet.Initialized && currency == null)
		{
			currency = wallet.Get(this.getCurrencyName());
		}
		else if (!wallet.Initialized && currency != null)
		{
			currency = null;
			cached = 0;
		}

		if (wallet.Initialized && currency != null && cached != currency.Version)
		{
			cached = currency.Version;
			dirtyUpdate();
		}
	}

	protected virtual void dirtyUpdate()
	{
		label.text = localeProvider.LocalizeNumberFormat(currency.GetValue());
	}
}
