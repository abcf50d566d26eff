/*
 * Maps asset names to bundle descriptors and hands out AssetBundleRequest objects for them,
 * keeping one shared request per path or URL and raising its reference count on reuse. For a
 * descriptor it picks the version and CRC listed for the requested locale. It prefers the file at
 * alt_pathMap when that file's version is at least as high and the file exists; otherwise it
 * requests a remote URL built from the asset URL, platform folder, locale and optional version.
 * SetBundle fills the asset map, and Cleanup and RemoveRequest drop shared requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using solnerex.core.util;

using UnityEngine;

using System.IO;

namespace solnerex.core.bundles
{
    class DictionaryBackedAssetRequester : IAssetManagerRequester
    {
        public string platformFolder;
        Dictionary<string, AssetBundleDescriptorV3> assetPaths = new Dictionary<string, AssetBundleDescriptorV3>(
            StringComparer.OrdinalIgnoreCase);

        private Dictionary<string, AssetBundleRequest> dictAssetBundleRequests;

        private readonly string assetURL;
        private readonly bool useVersionedAssetNames;
        private readonly string environment;

        public DictionaryBackedAssetRequester(string assetURL, bool useVersionedAssetNames)
        {
            this.assetURL = assetURL;
            environment = String.Empty;
            this.useVersionedAssetNames = useVersionedAssetNames;
            // Android uses "android/", iPhone uses "ios/", and every other platform uses "pc/".
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    {
                        platformFolder = "android/";
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                    {
                        platformFolder = "ios/";
                    }
                    break;
                default:
                    {
                        platformFolder = "pc/";
                    }
                    break;
            }
            dictAssetBundleRequests = new Dictionary<string, AssetBundleRequest>();
        }

        public AssetBundleRequest RequestAsset(string assetName, RefCounted<AssetBundleRequest>.CleanupHandler handler)
        {
            AssetBundleDescriptorV3 descriptor;
            // Asset names not registered through SetBundle give null.
            if (!assetPaths.TryGetValue(assetName, out descriptor))
            {
                return null;
            }

            return requestBundle(descriptor, handler, descriptor.Locale);
        }

        public AssetBundleRequest RequestManifestBundle(IAssetBundle descriptor, RefCounted<AssetBundleRequest>.CleanupHandler handler)
        {
            if (descriptor == null)
            {
                return null;
            }

            var bundle = (AssetBundleDescriptorV3)descriptor;
            return requestBundle(bundle, handler, bundle.Locale);
        }

        private AssetBundleRequest requestBundle(AssetBundleDescriptorV3 descriptor, RefCounted<AssetBundleRequest>.CleanupHandler handler, TextLocalization.Locale lookupLocale)
        {
            // The defaults of -1 and 0 stand when no versioning entry has the locale; the first
            // matching entry wins.
            int pathMapVersion = -1;
            uint pathMapCRC = 0;
            int altPathVersion = -1;
            foreach (var item in descriptor.versionings)
            {
                if (item.Locale == lookupLocale)
                {
                    pathMapVersion = item.version;
                    pathMapCRC = item.CRC;
                    break;
                }
            }

            altPathVersion = descriptor.GetAltVersionForLocale(lookupLocale);

            // With alt version 3 and main version 2 the local file is tried; with 2 and 3 the
            // remote bundle is used. A missing locale entry leaves the main version at -1, so the
            // alternate is tried whenever its version is -1 or higher.
            if (altPathVersion >= pathMapVersion)
            {
                AssetBundleRequest altBundleRequest;
                if (!dictAssetBundleRequests.TryGetValue(descriptor.alt_pathMap, out altBundleRequest))
                {
                    //if this item is not in the dict, create the request.
                    altBundleRequest = new AssetBundleRequest(descriptor.alt_pathMap, altPathVersion, pathMapCRC, handler, environment, descriptor.pathMap, false);
                    dictAssetBundleRequests.Add(descriptor.alt_pathMap, altBundleRequest);
                }
                else
                {
                    altBundleRequest.IncrementRefCount();
                }

                // The existence check comes after the request is created or its count raised; a
                // missing file disposes and removes the shared entry and falls through to the
                // remote request.
                var exists = File.Exists(descriptor.alt_pathMap);

                if (exists)
                {
                    return altBundleRequest;
                }
                else
                {
                    //Remove if asset doesn't exist.

                    dictAssetBundleRequests[descriptor.alt_pathMap].Dispose();
                    dictAssetBundleRequests.Remove(descriptor.alt_pathMap);
                }
            }

            return requestIndividualBundle(descriptor.pathMap, pathMapVersion, lookupLocale, pathMapCRC, handler);
        }

        private string GetFullUrl(int version, TextLocalization.Locale localeToUse, string url)
        {
            // Inserts the locale and an underscore after the last '/', or at the start when there
            // is none. For "a/ui.unity3d" with locale printed as L and version 7, versioned names
            // give "a/L_ui_7.unity3d", which is then prefixed with the asset URL, "bundles/" and
            // the platform folder. Versioned names require ".unity3d" in the path.
            var tempUrl = url.Insert(url.LastIndexOf("/") + 1, string.Format("{0}_", localeToUse));
            if (useVersionedAssetNames)
            {
                tempUrl = tempUrl.Insert(tempUrl.IndexOf(".unity3d"), "_" + version);
            }

            url = string.Format("{0}bundles/{1}{2}", assetURL, platformFolder, tempUrl);
            return url;
        }

        private AssetBundleRequest requestIndividualBundle(string url, int assetVersion, TextLocalization.Locale locale, uint crcValue, RefCounted<AssetBundleRequest>.CleanupHandler handler)
        {
            var fullURL = GetFullUrl(assetVersion, locale, url);

            AssetBundleRequest req;
            // Requests are keyed by the full URL, so the same bundle at another version or locale
            // gets its own request.
            if (!dictAssetBundleRequests.TryGetValue(fullURL, out req))
            {
                req = new AssetBundleRequest(fullURL, assetVersion, crcValue, handler, environment, string.Empty, false);
                dictAssetBundleRequests.Add(fullURL, req);
            }
            else
            {
                req.IncrementRefCount();
            }

            return req;
        }




        public void RemoveRequest(string key)
        {

            // Only forgets the entry; the request itself is not disposed here.
            dictAssetBundleRequests.Remove(key);

        }

        public bool DoesAssetExistInManifest(string name)
        {
            return assetPaths.ContainsKey(name);
        }

        public void Reset()
        {
            // Clears the asset map only; shared requests stay in dictAssetBundleRequests.
            assetPaths.Clear();
        }

        public void SetBundle(IAssetBundle descriptor)
        {
            var desc = (AssetBundleDescriptorV3)descriptor;

            foreach (var asset in desc.assets)
            {
                // An asset name already mapped is reassigned to the bundle set last.
                assetPaths[asset.name] = desc;
            }
        }

        public void Cleanup()
        {
            // Keys are copied first because removing entries while enumerating the dictionary
            // would throw.
            foreach (var key in dictAssetBundleRequests.Keys.ToList())
            {
                this.RemoveRequest(key);
            }
        }

        public string PlatformFolder
        {
            get { return platformFolder; }
        }
    }
}
