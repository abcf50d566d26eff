/*
 * Shows one currency of type T from the wallet in a uGUI Text. Start finds the wallet and has the
 * command executor load it. Update polls every frame: it picks up the currency once the wallet is
 * initialized, forgets it if the wallet stops being initialized, and redraws only when the
 * currency's Version changes.
 */
using System;
using solnerex.core.commerce;
using solnerex.core.data.async;
using solnerex.core.commands;

using System.Globalization;
using solnerex.core;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public abstract class CurrencyRendererUGUI<T> : MonoBehaviour
    where T : CurrencyData
{

    Text label;
    WalletProvider wallet;
    CurrencyData currency;
    UInt64 cached = 0;

    protected CurrencyRendererUGUI()
    {

    }

    void Awake()
    {
        label = GetComponent<Text>();

        label.text = null;
    }
    void Start()
    {
        wallet = Finder.FindOrThrow<WalletProvider>();

        Finder.FindOrThrow<CommandExecutor>().Execute(new LoadAsyncData(wallet));
    }

    void Update()
    {
        if (wallet.Initialized && currency == null)
            currency = wallet.Wallet.GetOne<T>();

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

    void dirtyUpdate()
    {
        // Invariant culture with #,#0 groups thousands with commas and keeps at least one digit,
        // e.g. 1234567 becomes 1,234,567 and 0 becomes 0.
        label.text = String.Format(CultureInfo.InvariantCulture, "{0:#,#0}", currency.Value);
    }
}
