/*
 * Refreshes prebuilt localization for the current locale from Unity resources when their checksums
 * differ from those stored in the SQLite locale repository. For each name it loads a checksum
 * resource, compares it with the stored checksum for that name's release, and collects the names
 * that changed. The changed files are then loaded into the localizer in one call and their new
 * checksums saved, so unchanged files are not reloaded. The whole command finishes within a single
 * step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.localization.commands;
using solnerex.core.sqlite.localization.provider;
using UnityEngine;

namespace cardinal.src.localization
{
    public class LoadPrebuiltLocalization : Command, IFailable
    {
        private readonly ReadOnlyCollection<string> names;

        /// <summary>
        /// Filled with the name and the locale. For example, name "ui" with en_US gives
        /// "Localization/ui_en_US", and the checksum path adds ".MD5".
        /// </summary>
        private const string FILE_PATH = "Localization/{0}_{1}";

        private const string CHECKSUM_PATH = "Localization/{0}_{1}.MD5";

        private ErrorInfo status;

        public LoadPrebuiltLocalization(params string[] names)
        {
            this.names = new ReadOnlyCollection<string>(names);
        }

        protected override System.Collections.IEnumerator execute()
        {
            var locale = TextLocalization.CurrentLocale;

            var repo = Finder.FindOrThrow<SqliteLocaleRepository>();
            var l = L.Localizer;
            // Also sets status. A later SetChecksums call overwrites it.
            var checksums = repo.GetChecksums(out status);

            List<Row> rowsNeedingUpdate = new List<Row>();
            foreach (var name in names)
            {
                string checksumPath = string.Format(CHECKSUM_PATH, name, locale);
                TextAsset checksumText = Resources.Load<TextAsset>(string.Format(checksumPath));
                // In the editor this branch is skipped for every name, so nothing is reloaded
                // there.
                if (!Application.isEditor) // Prebuilts are unlikely to be available in editor
                {
                    if (checksumText == null)
                    {
                        Debug.LogError("Prebuilt Localization Checksum missing: " + checksumPath);
                        continue;
                    }

                    string checkSum = checksumText.text;
                    if (string.IsNullOrEmpty(checkSum))
                    {
                        Debug.LogError("Prebuilt Localization Checksum is empty: " + checksumPath);
                        continue;
                    }

                    //Check if your current locale needs updating
                   
                    string cachedChecksum;
                    string releaseName = name + "Prebuilt";
                    // The stored entry is keyed by the name plus "Prebuilt", for example
                    // "uiPrebuilt". A missing entry or any different text marks the file for
                    // reload.
                    if (!checksums.TryGetValue(releaseName, out cachedChecksum) || cachedChecksum != checkSum)
                    {
                        rowsNeedingUpdate.Add(new Row(name, releaseName, checkSum));
                    }
                }
            }
            if (rowsNeedingUpdate.Count > 0)
            {
                int buildnum = getBuildNum();
                var files = rowsNeedingUpdate.Select(row => string.Format(FILE_PATH, row.FileName, locale));
                LoadFromResources.Load(L.Localizer, locale, getBuildNum(), files);
                // Saved only after the load call returns. ToDictionary throws if the same name was
                // passed twice, because both rows would share a release name.
                repo.SetChecksums(rowsNeedingUpdate.ToDictionary((row) => row.ReleaseName, (row) => row.Checksum), out status);
            }

            yield break;
        }

        /// <summary>
        /// Takes the integer after the last dot of the client version, so "1.4.312" gives 312. An
        /// empty version, no dot, a trailing dot or a non-integer tail logs an error and returns 0.
        /// </summary>
        private int getBuildNum()
        {
            int buildNum = 0;
            if (string.IsNullOrEmpty(Clientversion.Version))
            {
                Debug.LogError("ClientVersion is empty!");
            }
            else
            {
                int lastDot = Clientversion.Version.LastIndexOf('.');
                if (lastDot < 0)
                {
                    Debug.LogErrorFormat("ClientVersion \"{0}\" does not contain a dot separator !", Clientversion.Version);
                }
                else if ((lastDot + 1) >= Clientversion.Version.Length)
                {
                    Debug.LogErrorFormat("ClientVersion \"{0}\" ends in a dot separator !", Clientversion.Version);
                }
                else if (!int.TryParse(Clientversion.Version.Substring(lastDot + 1), out buildNum))
                {
                    Debug.LogErrorFormat("ClientVersion \"{0}\" does not end in an integer!", Clientversion.Version);
                }
            }
            return buildNum;
        }

        public ErrorInfo Status()
        {
            return status;
        }

        bool IFailable.Completed { get { return Completed; } }

        /// <summary>
        /// One file to reload: its resource name, its release key in the repository and its new
        /// checksum.
        /// </summary>
        public class Row
        {
            public readonly string FileName;
            public readonly string ReleaseName;
            public readonly string Checksum;
            public Row(string filename, string releaseName, string checksum)
            {
                FileName = filename;
                ReleaseName = releaseName;
                Checksum = checksum;
            }
        }

    }
}
