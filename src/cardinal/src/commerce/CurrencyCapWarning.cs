/*
 * Shows a warning object once the wallet's balance of one currency reaches that currency's message
 * threshold. A subclass supplies the currency, Awake hides the child, and each frame polls a
 * model's version. The model recomputes lazily whenever its version or flag is read, but only when
 * the wallet's or the cap provider's version has moved. It bumps its own version only when the
 * flag flips.
 */
using UnityEngine;

namespace cardinal.src.commerce
{
    using solnerex.core;
    using solnerex.core.commerce;

    public abstract class CurrencyCapWarning : MonoBehaviour
    {
        [SerializeField]
        private GameObject child;

        private CurrencyWarningModel model;
        private ulong version;

        protected abstract int currencyName { get; }
        private void Awake()
        {
            child.SetActive(false);
        }

        private void Start()
        {
            model = new CurrencyWarningModel(Finder.FindOrThrow<WalletProvider>(), Finder.FindOrThrow<CurrencyCapProvider>(), currencyName);
        }

        private void Update()
        {
            if (this.version != model.Version)
            {
                this.version = model.Version;
                child.SetActive(model.ShouldWarn);
            }
        }
    }

    public class CurrencyWarningModel : VersionedModel
    {
        private readonly WalletProvider walletProvider;
        private readonly CurrencyCapProvider caps;
        private readonly int currencyName;

        private ulong walletVersion;
        private ulong capsVersion;
        private bool shouldWarn;

        public CurrencyWarningModel(WalletProvider walletProvider, CurrencyCapProvider caps, int currencyName)
        {
            this.walletProvider = walletProvider;
            this.caps = caps;
            this.currencyName = currencyName;
        }

        private void updateWarn()
        {
            if (this.walletVersion != this.walletProvider.Version
                || this.capsVersion != this.caps.Version)
            {
                var doWarn = false;
                // Versions are recorded before the values are read, so a pass that finds a
                // provider uninitialized is not repeated until one of the two versions moves
                // again.
                this.walletVersion = this.walletProvider.Version;
                this.capsVersion = this.caps.Version;

                // Until both providers are initialized, or when the currency has no cap, the flag
                // resolves to false.
                if (this.walletProvider.Initialized && this.caps.Initialized)
                {
                    var cap = this.caps.GetCap(currencyName);
                    if (cap.HasValue)
                    {
                        var currencyCount = this.walletProvider.Get(currencyName).GetValue();
                        // Example: with MessageAt 900, a balance of 900 warns and 899 does not;
                        // HardLimit plays no part here.
                        doWarn = currencyCount >= cap.Value.MessageAt;
                    }
                }

                if (this.shouldWarn != doWarn)
                {
                    this.shouldWarn = doWarn;
                    this.markDirty();
                }
            }
        }

        public bool ShouldWarn
        {
            get
            {
                updateWarn();
                return shouldWarn;
            }
        }

        public override ulong Version
        {
            get
            {
                updateWarn();
                return base.Version;
            }
        }
    }
}
