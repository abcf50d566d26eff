/*
 * Downloads the manifest version as plain text with Unity's WWW and, when it is an integer, builds
 * the ManifestInfo that LoadManifest consumes: that version plus local file names for the cached
 * manifest and its version marker. The file names are derived from AssetURL and the platform
 * folder, so each server and platform pair keeps separate cache files.
 */
using System.Collections;
using solnerex.core.commands;
using UnityEngine;

using solnerex.core.bundles;

using System;
using System.IO;

namespace solnerex.core.bundlemanager.commands
{
    public class LoadManifestVersion : Command, IFailable
    {
        private readonly BundleConfig config;

        public LoadManifestVersion(BundleConfig config)
        {
            this.config = config;
        }

        private ErrorInfo status;

        public bool Success { get { return status.Succeeded; } }
        public string Error { get { return status.Succeeded ? null : L.LT("assetBundles.downloadError", status.Code); } }
        public ManifestInfo ManifestInfo { get; private set; }

        protected override IEnumerator execute()
        {
            var bundleConfig = config;

            // Flattens the URL so it can serve as a file name: '/' becomes '_' and ':' is removed.
            // For example "host/x/" becomes "host_x_". The config keeps the URL, which the
            // manifest download needs.
            var urlPart = config.AssetURL.Replace('/', '_').Replace(":", string.Empty);
            // With urlPart "host_x_" and platform folder "android/", the files become the
            // separator plus "host_x__android_.version", and the same name with ".manifestbf".
            var platformSuffix = bundleConfig.PlatformFolder.Replace('/', '_');
            var manifestVersionFile = string.Format("{0}{1}_{2}.version", Path.DirectorySeparatorChar, urlPart, platformSuffix);
            var manifestFile = string.Format("{0}{1}_{2}.manifestbf", Path.DirectorySeparatorChar, urlPart, platformSuffix);

            // The version is fetched from VersionURL, while the manifest itself is later fetched
            // from AssetURL.
            string manifestVersionURL = string.Format("{0}bundles/{1}manifest.version{2}", config.VersionURL, config.PlatformFolder, config.AntiCacheMechanism);
            var www = new WWW(manifestVersionURL);
            yield return www;

            // On failure ManifestInfo is not assigned, so callers must check Success before
            // reading it.
            if (www.error != null)
            {
                status = AssetBundleErrorCodes.Get_MANIFEST_VERSION_DOWNLOAD_ERROR_PREFIX(www);
            }
            else
            {
                // A response body that is not a plain integer is recorded as a failure.
                int version;
                if (int.TryParse(www.text, out version))
                {
                    status = ErrorInfo.NONE;
                    ManifestInfo = new ManifestInfo { File = manifestFile, VersionFile = manifestVersionFile, Version = version };
                }
                else
                {
                    status = AssetBundleErrorCodes.Get_MANIFEST_VERSION_DOWNLOAD_ERROR_PREFIX(www);
                }
            }
        }

        public ErrorInfo Status()
        {
            return status;
        }
    }
}
