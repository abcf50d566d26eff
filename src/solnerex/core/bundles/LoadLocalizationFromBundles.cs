/*
 * Downloads localization text files from asset bundles and feeds them into Localizer. execute
 * waits for AssetManager and takes each bundle's version for the current locale. It requests a
 * file only when Localizer's stored checksum (locale string followed by version) differs. Finished
 * downloads become LocalizationFileInfo entries on a queue. A separate fileParser coroutine drains
 * that queue inside one Localizer transaction, parsing key=value lines and storing each file's new
 * checksum. execute returns once every request has completed or one has failed, and the queue is
 * empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.util;
using static L;
using UnityEngine;

namespace solnerex.core.bundles {

    /// <summary>
    /// One downloaded file, with the locale string and version that make up its checksum.
    /// </summary>
    public struct LocalizationFileInfo {
        public readonly string Text;
        public readonly string FileName;
        public readonly int Version;
        public readonly string LocaleString;
        public LocalizationFileInfo(string text, string filename, int version, string localeString) {
            Text = text;
            FileName = filename;
            Version = version;
            LocaleString = localeString;
        }
    }

    public class LoadLocalizationFromBundles : Command, IHasWeightedProgress {
        public string Error { get; private set; }
        public bool Success {
            get {
                return string.IsNullOrEmpty(Error);
            }
        }

        readonly Dictionary<string, IAssetBundle> bundleDescriptors;
        readonly List<AssetRequest<TextAsset>> requests;
        /// <summary>
        /// Handoff between execute, which enqueues finished downloads, and fileParser, which
        /// dequeues and parses them.
        /// </summary>
        readonly Queue<LocalizationFileInfo> loadedRequests;

        public LoadLocalizationFromBundles(Dictionary<string, IAssetBundle> bundleDescriptors) {
            this.bundleDescriptors = bundleDescriptors;
            requests = new List<AssetRequest<TextAsset>>(bundleDescriptors.Count);
            loadedRequests = new Queue<LocalizationFileInfo>();
        }
        protected override IEnumerator execute() {
            AssetManager assetManager = AssetManager.Find();

            Percent = 0.0f;
            while(!assetManager.Initialized) {
                yield return null;
            }
            string localeString = TextLocalization.CurrentLocale.ToString();
            foreach(KeyValuePair<string, IAssetBundle> b in bundleDescriptors) {
                // A version of 0 means no versioning entry matched the current locale, and the
                // file is skipped.
                int version = 0;
                foreach(ListingPlatformVersioning v in b.Value.versionings) {
                    if(v.Locale == TextLocalization.CurrentLocale) {
                        version = v.version;
                        break;
                    }
                }
                Dictionary<string,string> versionings = Localizer.GetChecksums();
                string cachedVersion;
                versionings.TryGetValue(b.Key,out cachedVersion);
                // Example: locale string "fr" and version 3 give checksum "fr3". If Localizer
                // already holds "fr3" for this key, the file is not requested again.
                if(version > 0 && cachedVersion != localeString + version) {
                    // No default asset is given, and asyncGet is false, so the asset is taken from
                    // the bundle synchronously.
                    AssetRequest<TextAsset> request = assetManager.Get<TextAsset>(b.Key, RequestPriority.Normal, null, false);
                    requests.Add(request);
                }
            }
            int loadedFiles = 0;
            // Counts every descriptor, including skipped ones. With 4 descriptors and 2 requested,
            // Percent reads 0.25, then 0.5, and is forced to 1 at the end.
            int totalFiles = bundleDescriptors.Count;
            if(requests.Count > 0) {
                // The parser runs as its own coroutine and is started only when at least one
                // download is pending.
                Finder.FindOrThrow<CommandExecutor>().Execute(fileParser());
            }
            while(requests.Count > 0) {
                // Walks backwards so RemoveAt(i) does not skip the next entry.
                for(int i = requests.Count - 1; i >= 0; i--) {
                    AssetRequest<TextAsset> request = requests[i];
                    if(request.Completed) {
                        // The first failed request sets Error and ends both loops, leaving the
                        // rest unprocessed. fileParser's condition then stops waiting on downloads
                        // and only drains the queue.
                        if(!string.IsNullOrEmpty(request.Error)) {
                            Error = request.Error;
                            Debug.LogError(request.Error);
                            break;
                        }
                        loadedRequests.Enqueue(new LocalizationFileInfo(request.Asset.text, request.AssetName, request.Version, localeString));
                        loadedFiles++;
                        Percent = loadedFiles / (float)totalFiles;
                        requests.RemoveAt(i);
                    }
                }
                if(Error != null) {
                    break;
                }
                yield return null;
            }
            // Finish parsing queued requests
            while(loadedRequests.Count > 0) {
                yield return null;
            }

            Percent = 1.0f;
        }

        /// <summary>
        /// Lazily yields key and value pairs, splitting each line at its first '=', so "title=A=B"
        /// gives key "title" and value "A=B". Lines without '=' or with an empty key are skipped.
        /// The file's checksum is stored only after the reader reaches the end, that is, when the
        /// consumer enumerates it fully.
        /// </summary>
        static IEnumerable<KeyValuePair<string,string>> locEnumerator(LocalizationFileInfo info) {
            using(StringReader reader = new StringReader(info.Text)) {
                bool running = true;
                while(running) {
                    string line = reader.ReadLine();
                    if(line == null) {
                        running = false;
                    }
                    else {
                        int equalIdx = line.IndexOf('=');
                        if(equalIdx >= 0) {
                            string key = line.Substring(0,equalIdx);
                            string value = line.Substring(equalIdx + 1);
                            if(key.Length > 0) {
                                yield return new KeyValuePair<string, string>(key,value.ParseNewLines());
                            }
                        }
                    }
                }
            }
            Localizer.SetChecksums(new KeyValuePair<string, string>(info.FileName, info.LocaleString + info.Version).Only());
        }
        
        IEnumerator fileParser() {
            // All files go through one transaction, which ends once the queue is empty and no
            // download remains or one has failed.
            if(Localizer.BeginTransaction()) {
                // Yields a frame only while downloads remain. Once they are done, the remaining
                // queue is drained without waiting and the transaction ends.
                while((requests.Count > 0 && Error == null) || loadedRequests.Count > 0) {
                    while(loadedRequests.Count > 0) {
                        LocalizationFileInfo txtFile = loadedRequests.Dequeue();
                        Localizer.SetPairs(locEnumerator(txtFile));
                    }
                    if(requests.Count > 0) {
                        yield return null;
                    }
                }
                Localizer.EndTransaction();
            }
            else {
                Debug.LogError("LoadLocalizationFromBundles.fileParser, unable to start transaction!");
            }
        }
        float solnerex.core.data.IHasProgress.GetPercent() {
 	        return Percent;
        }

        /// <summary>
        /// Number of downloads still pending. It drops as completed requests are removed.
        /// </summary>
        public int Count {
            get {
                return requests.Count;
            }
        }

        public float Percent { get; private set; }
    }
}
