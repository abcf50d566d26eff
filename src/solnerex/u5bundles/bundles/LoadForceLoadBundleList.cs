/*
 * A command that tells the given BundleManager to load its force-load bundle list, then ends at
 * once because execute yields nothing.
 */
using solnerex.core.commands;
using solnerex.core.U5bundles.bundlemanager;
using System.Collections;

namespace solnerex.u5bundles.bundles
{
    public class LoadForceLoadBundleList : Command
    {
        readonly BundleManager bundleManager;

        public LoadForceLoadBundleList(BundleManager bundleManager)
    {
        this.bundleManager = bundleManager;
    }

    protected override IEnumerator execute()
        {
            // This call runs fully before the iterator ends, so the command finishes on its first
            // step.
            bundleManager.LoadForceLoadBundleList();
            yield break;
        }
    }
}
