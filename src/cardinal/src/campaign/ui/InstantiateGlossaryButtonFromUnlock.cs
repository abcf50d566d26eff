using solnerex.core;
using solnerex.core.account;
using UnityEngine;
using cardinal.src.account;

namespace cardinal.src.campaign.ui
{
    /// <summary>
    /// Instantiates a glossary button from the feature locks. This behaviour allows the addition of glossary features
    /// from MonoGraph to the map.
    /// </summary>
    public class InstantiateGlossaryButtonFromUnlock : MonoBehaviour
    {
        private TriggeredInstantiator instantiator;

        private FeatureLocks featureLocks;
		private ulong cachedFeatureLocksVersion;

		private void Awake()
        {
            // Cached once; the locks object is polled by version, so it must be the same instance
            // for the account's lifetime.
            featureLocks = Finder.FindOrThrow<AccountProvider>().Account.GetOne<FeatureLocks>();
			instantiator = GetComponent<TriggeredInstantiator>();
		}

		// Update is called once per frame
		private void Update()
        {
            // The cached version starts at 0, so the check runs on the first frame when the locks
            // version is not 0.
            if (cachedFeatureLocksVersion != featureLocks.Version)
            {
                cachedFeatureLocksVersion = featureLocks.Version;
                // Instantiated guards against adding a second button when the version changes
                // again.
                if (!instantiator.Instantiated && featureLocks.GlossaryUnlocked)
                    instantiator.Instantiate();
            }
        }
    }
}
