/*
 * Unity component that exposes wallet data from a source, which must be set exactly once. Get and
 * Wallet throw until that source exists and reports itself initialized. Request and Version pass
 * straight through to the source.
 */
using System;
using solnerex.core.commerce.messages.incoming;
using solnerex.core.data.async;
using JsonFx.Json;
using UnityEngine;

namespace solnerex.core.commerce {
public sealed class WalletProvider : MonoBehaviour, IAsyncData, IVersionedModel
{ 
    private IWalletSource source;

    public void SetSource(IWalletSource source)
    {
        if(source == null)
            throw new ArgumentNullException("source");
        // A second call throws instead of replacing the first source.
        if(this.source != null)
            throw new InvalidOperationException("Source is already set");
        
        this.source = source;
    }
    
    /// <summary>
    /// Both conditions must hold: a source is set and that source reports itself initialized.
    /// </summary>
    public bool Initialized { get { return source != null && source.Initialized; } }

    private void assertInitialized()
    {
        if(!Initialized)
            throw new System.InvalidOperationException("WalletProvider not initialized!");
    }

    public ICurrencyWallet Get(int currencyName)
    {
        assertInitialized();
        return source.Get(currencyName);
    }

    [Obsolete("Wallet is no longer a DataComposition. Use WalletProvider.Get instead!")]
    public WalletComponent Wallet
    {
        get
        {
            assertInitialized();
            return source.Wallet;
        }
    }

    public ulong Version { get { return source.Version; }}
    void IAsyncData.Request() { source.Request(); }
    public static WalletProvider Find() { return Finder.FindOrThrow<WalletProvider>(); }
}
}
