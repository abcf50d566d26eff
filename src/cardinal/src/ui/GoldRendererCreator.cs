/*
 * Fires a triggered instantiator once gold becomes relevant. At start it loads the wallet, waits
 * for it to initialize, then builds a model from the gold currency data and the HasSeenGold
 * preference. On each model change while a session is initialized, a positive balance or a set
 * preference fires the instantiator. The preference is then set to true, so later updates fire it
 * even at zero gold.
 */
using cardinal.preferences;
using System.Collections;
using solnerex.core;
using solnerex.core.commerce;
using solnerex.core.commands;
using solnerex.core.data.@async;
using solnerex.core.session;
using solnerex.core.settings.serverSettings.definitions;
using solnerex.core.util;
using solnerex.core.util.instantiation;

namespace cardinal.src.ui {
    public class GoldRendererCreator : VersionedView<GoldRendererCreator.GoldRenderModel>
    {
        public class GoldRenderModel : VersionedModel
        {
            public readonly CurrencyData Currency;
            public readonly BoolServerSettingDefinition Setting;

            public GoldRenderModel(CurrencyData currency, 
                BoolServerSettingDefinition setting)
            {
                Currency = currency;
                Setting = setting;
            }
            
            /// <summary>
            /// Summing both versions makes a change to either the balance or the preference count
            /// as a model change.
            /// </summary>
            public override ulong Version => Currency.Version + Setting.Version;
        }

        private WalletProvider wallet = null;
        private ITriggeredInstantiator renderCreator = null;
        private SessionProvider sessionProvider = null;

        protected override void Start()
        {
            base.Start();
            renderCreator = gameObject.GetMonoInterfaceOrThrow<ITriggeredInstantiator>();
            sessionProvider = Finder.FindOrThrow<SessionProvider>();
            StartCoroutine(initialize());
        }

        private IEnumerator initialize()
        {
            wallet = WalletProvider.Find();
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(new LoadAsyncData(wallet));
            // After the load command, the loop still polls Initialized once per frame before
            // building the model.
            while (!wallet.Initialized)
            {
                yield return null;
            }

            Model = new GoldRenderModel(wallet.Wallet.GetOne<GoldData>(), Prefs.HasSeenGold);
        }

        protected override void dirtyUpdate()
        {
            if (sessionProvider.Initialized)
            {
                // For example, a balance of 0 with the preference false does nothing, while a
                // balance of 5 sets the preference and instantiates.
                if (Model.Currency.Value > 0 || Model.Setting)
                {
                    if(!Model.Setting)
                    {
                        Model.Setting.Set( true);
                    }
                    // Runs on every qualifying dirty update, not only the first.
                    renderCreator.Instantiate();
                }
            }
        }
    }
}
