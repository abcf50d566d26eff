/*
 * Data component that reads currency wallets from an injected source. GetCurrency returns a named
 * wallet's current value, and Version mirrors the source's version.
 */
using System;
using solnerex.core.commands;
using solnerex.core.data.composition;
using JsonFx.Json;
using UnityEngine;

namespace solnerex.core.commerce {
public class WalletComponent : DataComponent, IVersionedModel
{
    private readonly IWalletSource source;

    public WalletComponent(IWalletSource source)
    {
        this.source = source;
    }

    public int GetCurrency(int name)
    {
        return source.Get(name).GetValue();
    }

    public ICurrencyWallet GetCurrencyWallet(int name)
    {
        return source.Get(name);
    }

    public ulong Version
    {
        get { return source.Version; }
    }
}
}
