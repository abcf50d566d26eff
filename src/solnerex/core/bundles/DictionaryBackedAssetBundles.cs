/*
 * Backs AssetBundleManager with an in-memory map from bundle name to descriptor and mirrors each
 * stored descriptor into a DictionaryBackedAssetRequester, which maps asset names to their bundle.
 * init creates that requester from AssetURL and UseVersionedAssetNames, so it must run before
 * setBundle. clear empties only the bundle map, and the cache hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using solnerex.core.bundlemanager.commands;
using solnerex.core.commands;

namespace solnerex.core.bundles
{
    public class DictionaryBackedAssetBundles : AssetBundleManager
    {
        /// <summary>
        /// Lookups ignore case under the invariant culture, so "UI" and "ui" are the same bundle.
        /// </summary>
        Dictionary<string, AssetBundleDescriptorV3> descriptorMap = new Dictionary<string, AssetBundleDescriptorV3>(StringComparer.InvariantCultureIgnoreCase);
        private DictionaryBackedAssetRequester _requester;

        public DictionaryBackedAssetBundles() : base() { }

        protected override IEnumerable<string> getAllBundleNames(){
            return descriptorMap.Keys.ToArray();
        }

        protected override IList<string> getLocales(string name)
        {
            return ((AssetBundleDescriptorV3)getDescriptorForBundle(name)).GetLocales();
        }

        protected override void setBundle(AssetBundleDescriptorV3 descriptor)
        { 
            // A descriptor with an existing name replaces the old entry.
            descriptorMap[descriptor.Name] = descriptor;

            _requester.SetBundle(descriptor);
        }

        protected override IAssetBundle getDescriptorForBundle(string name)
        {
            //If the name can't be found report back null
            AssetBundleDescriptorV3 descriptor = null;

            if (!descriptorMap.TryGetValue(name, out descriptor))
            {
                return null;
            }

            return descriptor;
        }

        protected override string getFullBundleName(string namePart)
        {
            // Returns the first key that contains namePart as a case-sensitive substring, in the
            // dictionary's enumeration order, or namePart unchanged when none does; "ui" would
            // match "ui_main" as well as "guild".
            foreach (string key in descriptorMap.Keys)
            {
                if (key.Contains(namePart))
                {
                    return key;
                }
            }

            return namePart;
        }

        protected override IList<string> assetsInBundle(string name)
        {
            AssetBundleDescriptorV3 descriptor = null;
            if (descriptorMap.TryGetValue(name, out descriptor))
            {
                // Unknown bundle names give an empty array rather than null.
                return descriptor.assets.Select(x => x.name).ToArray();
            }
            return new string[0];
        }

        protected override bool doesBundleExitsInManifest(string name)
        {
            return descriptorMap.ContainsKey(name);
        }

        protected override void clear()
        {
            descriptorMap.Clear();
        }

        protected override void init()
        {
            _requester = new DictionaryBackedAssetRequester(AssetURL, UseVersionedAssetNames);
        }

        protected override IAssetManagerRequester requester { get { return _requester; } }

        protected override int BundleCount { get { return descriptorMap.Count; } }

        protected override void BeginCache() {
            //nothing to do..
        }

        protected override void EndCache() {
            //nothing to do..
        }
    }
}
