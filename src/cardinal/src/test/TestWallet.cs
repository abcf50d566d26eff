/*
 * Replaces the session's wallet with a fake one for tests. Start copies the inspector gold value
 * into a static, removes the existing WalletProvider and adds a new one backed by
 * TestWalletSource. The source reports itself as initialized and hands out, for every currency, a
 * wallet whose value is that static.
 */
using solnerex.core;
using solnerex.core.data;
using solnerex.core.commerce;
using solnerex.core.session;
using UnityEngine;

namespace cardinal.src.test
{
    public class TestWallet : MonoBehaviour
    {
        [SerializeField]
        int startingGold = 500;

        public static int StartingGold = 500;

        void Start()
        {
            StartingGold = startingGold;

            var session = Finder.FindOrThrow<SessionProvider>();

            // Unity's Destroy takes effect at the end of the frame, so the old provider still
            // exists when the new one is added.
            Destroy(session.GetComponent<WalletProvider>());

            session.gameObject.AddComponent<WalletProvider>().SetSource(new TestWalletSource());
        }
    }

    public class TestWalletSource : VersionedModel, IWalletSource
    {
        public bool Initialized
        {
            get
            {
                return true;
            }
        }

        public WalletComponent Wallet
        {
            get
            {
                return null;
            }
        }

        public ICurrencyWallet Get(int currencyName)
        {
            return new TestCurrencyWallet();
        }

        public void Request()
        {

        }
    }

    public class TestCurrencyWallet : ICurrencyWallet
    {
        public int CurrencyName { get { return 0; } }
        public ulong Version { get { return 0; } }
        public int GetValue() { return TestWallet.StartingGold; }
    }
}
