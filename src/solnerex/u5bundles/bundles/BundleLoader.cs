/*
 * Loads one asset of type T by name, through a reference obtained from AssetCacheProvider, and
 * reports its progress as a State. Setting AssetName starts an interruptable load command whose
 * coroutine, loadAsset, updates Asset and State. signalChange marks the model dirty and calls the
 * optional callback only when the state or the asset actually changed.
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.u5bundles.bundles.caching;
using UnityEngine;

namespace solnerex.u5bundles.bundles
{
    public class BundleLoader<T> : VersionedModel where T : UnityEngine.Object
    {
        public enum States
        {
            UNINITIALIZED, //AssetName is null
            Loading,
            Loaded,
            Error
        }

        public readonly string AssetPathFormat;

        private InterruptableCommand load;

        private IAssetReference<T> assetReference;
        private readonly IReferenceTracker source;
        private string assetName;
        private readonly Action stateChangedCallback;

        private T previousAsset;
        private States previousState;

        public BundleLoader(IReferenceTracker source, string assetPathFormat = null,
                            Action stateChangedCallback = null)
        {
            this.source = source;
            // A null or empty format falls back to "{0}", so the name is used unchanged; with
            // "icons/{0}", the name "sword" loads "icons/sword".
            AssetPathFormat = string.IsNullOrEmpty(assetPathFormat) ? "{0}" : assetPathFormat;
            State = States.UNINITIALIZED;
            this.stateChangedCallback = stateChangedCallback;
        }

        public T Asset { get; private set; }
        public States State { get; private set; }

        public string AssetName
        {
            get { return assetName; }
            set
            {
                // Assigning the same name again does nothing. The asset reference is fetched once,
                // on the first change; later changes interrupt any load still running before the
                // next one starts.
                if (assetName != value)
                {
                    assetName = value;
                    Asset = null;
                    if (assetReference == null)
                    {
                        assetReference = Finder.FindOrThrow<AssetCacheProvider>().GetReference<T>(source);
                    }
                    else if (load != null)
                    {
                        load.Interrupt();
                        load = null;
                    }

                    // A null or empty name counts as Loaded with no asset, not as an error.
                    if (string.IsNullOrEmpty(assetName))
                    {
                        Asset = null;
                        State = States.Loaded;
                        signalChange();
                    }
                    else
                    {
                        load = loadAsset(string.Format(AssetPathFormat, value)).WithInterrupt();
                        load.Execute();
                    }
                }
            }
        }

        public string AssetPath
        {
            get { return string.Format(AssetPathFormat, AssetName ?? string.Empty); }
        }

        /// <summary>
        /// State becomes Loading only while the reference's enumerator still has steps, so a cache
        /// hit that finishes at once goes straight to Loaded. A null asset at the end means the
        /// load failed and gives Error.
        /// </summary>
        private IEnumerator loadAsset(string assetName)
        {
            var load = assetReference.Load(assetName, null);
            while (load.MoveNext())
            {
                State = States.Loading;
                signalChange();
                yield return load.Current;
            }

            Asset = assetReference.Asset;
            State = Asset == null ? States.Error : States.Loaded;
            signalChange();
        }

        /// <summary>
        /// Compares against the last signalled state and asset so duplicate notifications are
        /// suppressed. Callback exceptions are logged so they do not break the load.
        /// </summary>
        private void signalChange()
        {
            if (previousState != State || previousAsset != Asset)
            {
                previousState = State;
                previousAsset = Asset;
                markDirty();
                if (stateChangedCallback != null)
                {
                    try
                    {
                        stateChangedCallback();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
