/*
 * Calls the bundle manager's LoadForceLoadBundleList inside a command; execute makes the call
 * synchronously and yield break ends the coroutine without waiting a frame.
 */
using System.Collections;
using solnerex.core.commands;

namespace solnerex.core.bundlemanager.commands
{
    public class LoadForceLoadBundleList : Command
    {
        private readonly bundles.AssetBundleManager bundleManager;

        public LoadForceLoadBundleList(bundles.AssetBundleManager bundleManager)
        {
            this.bundleManager = bundleManager;
        }

        protected override IEnumerator execute()
        {
            bundleManager.LoadForceLoadBundleList();
            yield break;
        }
    }
}
