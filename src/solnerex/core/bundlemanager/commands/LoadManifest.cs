/*
 * Obtains the bundle manifest for the version named in ManifestInfo and hands it to the bundle
 * manager. When the version number stored on disk equals that version, the cached JSON is read and
 * parsed. Otherwise, or when that leaves Manifest null, a gzip-compressed manifest is downloaded,
 * decompressed as UTF-8 and parsed with JsonUtility. A parsed manifest whose version differs from
 * the stored number is written back with its version file, then passed to cacheManifest. Success,
 * Error and Status all read internalStatus, so they only mean something after execute has run.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using solnerex.core.bundles;
using solnerex.core.commands;
using Ionic.Zlib;
using UnityEngine;
using solnerex.core.util;

namespace solnerex.core.bundlemanager.commands
{
    public class LoadManifest : Command, IFailable
    {
        private readonly BundleConfig config;
        private readonly ManifestInfo manifestInfo;
        private readonly AssetBundleManager bundleManager;

        public LoadManifest(BundleConfig config, ManifestInfo manifestInfo, AssetBundleManager bundleManager) {
            this.config = config;
            this.manifestInfo = manifestInfo;
            this.bundleManager = bundleManager;
        }

        public bool Success { get { return internalStatus.Succeeded; } }
        public string Error { get { return internalStatus.Succeeded ? null : L.LT("assetBundles.downloadError", internalStatus.Code); } }
        public AssetBundleManifestV3 Manifest { get; private set; }
        public bool IsNewManifest { get; private set; }

        public ErrorInfo Status() { return internalStatus; }
        private ErrorInfo internalStatus;
        private string json;

        private string manifestFilePath;

        protected override IEnumerator execute()
        {
            // The download address is AssetURL, then "bundles/", the platform folder, "manifest_"
            // plus the version and ".manifest", then the anti-cache suffix; for version 12 the
            // path part ends in "manifest_12.manifest".
            string zipManifestURL = string.Format("{0}bundles/{1}manifest_{2}.manifest{3}", config.AssetURL, config.PlatformFolder, manifestInfo.Version, config.AntiCacheMechanism);

            // Stays 0 when the version file is missing or its text is not an integer, because
            // TryParse writes 0 on failure, so such a file is treated as holding version 0.
            int manifestVersionFromFile = 0;

            string versionFile = Application.persistentDataPath + manifestInfo.VersionFile;
            if (File.Exists(versionFile))
            {
                string versionString = File.ReadAllText(versionFile);
                int.TryParse(versionString, out manifestVersionFromFile);
            }

            manifestFilePath = Application.persistentDataPath + manifestInfo.File;

            // A stored version that differs from the requested one marks the manifest as new and
            // skips the disk cache, which forces the download below.
            if (manifestVersionFromFile != manifestInfo.Version)
            {
                IsNewManifest = true;
            }
            else
            {
                IsNewManifest = false;
                ReadManifestFromDisk(manifestFilePath, out json);
                Manifest = JsonUtility.FromJson<AssetBundleManifestV3>(json);
            }

            if (Manifest == null)
            {
                MemoryStream compressedStream = null;
                // The callback ignores its stream argument and supplies a MemoryStream sized to
                // the reported length as the download target; the closure keeps a reference to it
                // so it can be decompressed once the request finishes.
                var webCommand = new HttpWebRequestCommand(zipManifestURL, (stream, size) =>
                {
                    compressedStream = new MemoryStream(size);
                    return compressedStream;
                });

                yield return webCommand.Execute();

                if (!webCommand.Succeeded)
                {
                    ErrorInfo status;
                    if (webCommand.Exception != null)
                    {
                        status = webCommand.Exception;
                    }
                    else
                    {
                        // Without an exception, the HTTP status code itself becomes the error, or
                        // 0 when the request produced no status.
                        status = (ErrorInfo)(webCommand.StatusCode.HasValue ? (int)webCommand.StatusCode.Value : 0);
                    }

                    internalStatus = AssetBundleErrorCodes.Get_MANIFEST_DOWNLOAD_ERROR(status);
                    yield break;
                }

                // Writing the download leaves the position at the end, so the stream is rewound
                // before GZipStream reads it.
                compressedStream.Seek(0, SeekOrigin.Begin);

                using (var gZipStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                {
                    using (var reader = new StreamReader(gZipStream, Encoding.UTF8))
                    {
                        json = reader.ReadToEnd();
                    }
                }

                Manifest = JsonUtility.FromJson<AssetBundleManifestV3>(json);

                if (Manifest != null)
                {
                    internalStatus = ErrorInfo.NONE;
                }
                else
                {
                    internalStatus = (ErrorInfo)2000110;
                }
            }


            if (Manifest != null)
            {
                // Compares against the manifest's own version field, not the requested one, so a
                // manifest read from disk whose version matches the stored number is not
                // rewritten.
                if (manifestVersionFromFile != Manifest.version)
                {
                    // Failures are mapped to codes: 2000030 for path, argument, missing file or
                    // directory and unsupported-format errors, 2000020 for access and security
                    // errors, and 2000010 for any other IOException or exception.
                    // PathTooLongException and the not-found exceptions derive from IOException,
                    // so C# requires them to be caught before it.
                    try
                    {
                        WriteManifestToDisk(manifestFilePath, json);
                        StoreManifestVersionNumber(Application.persistentDataPath + manifestInfo.VersionFile, Manifest.version);
                        internalStatus = ErrorInfo.NONE;
                    }
                    catch (PathTooLongException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000030, Exception = e };
                    }
                    catch (ArgumentException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000030, Exception = e };
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000030, Exception = e };
                    }
                    catch (FileNotFoundException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000030, Exception = e };
                    }
                    catch (NotSupportedException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000030, Exception = e };
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000020, Exception = e };
                    }
                    catch (System.Security.SecurityException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000020, Exception = e };
                    }
                    catch (IOException e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000010, Exception = e };
                    }
                    catch (Exception e)
                    {
                        internalStatus = new ErrorInfo { Code = 2000010, Exception = e };
                    }
                }
            }
            else
            {
                // Reached only when the downloaded JSON parsed to null, since a failed download
                // has already returned; cacheManifest is skipped.
                internalStatus = (ErrorInfo)2000110;
                yield break;
            }

            // Runs whenever a manifest was obtained, including after a write failure in the block
            // above; IsNewManifest tells the bundle manager whether the version changed.
            bundleManager.cacheManifest(Manifest, IsNewManifest);

            internalStatus = ErrorInfo.NONE;
        }

        /// <summary>
        /// Logs and rethrows so the caller's catch chain can turn the exception into an error code;
        /// the no-backup flag is set only after the write succeeds.
        /// </summary>
        private static void WriteManifestToDisk(string manifestFilePath, string json)
        {
            try
            {
                File.WriteAllText(manifestFilePath, json);
                OSUtils.SetNoBackupFlag(manifestFilePath);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Unlike WriteManifestToDisk, this swallows failures after logging. If the version file is
        /// not updated, the next run sees a mismatched stored version, marks the manifest new and
        /// downloads it again.
        /// </summary>
        private static void StoreManifestVersionNumber(string manifestVersionPath, int version)
        {
            try
            {
                File.WriteAllText(manifestVersionPath, version.ToString());
                OSUtils.SetNoBackupFlag(manifestVersionPath);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }

        /// <summary>
        /// Leaves json null when the file is missing or reading throws; the exception is only
        /// logged.
        /// </summary>
        private static void ReadManifestFromDisk(string manifestFilePath, out string json)
        {
            json = null;
            try
            {
                if (File.Exists(manifestFilePath))
                {
                    json = File.ReadAllText(manifestFilePath);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
