using System.Collections.Generic;
using solnerex.core.localization;
using UnityEngine;

namespace solnerex.core
{
    /// <summary>
    /// Base of the components that show localized content; localize() (re)applies it. The static
    /// members fill the shared table of localized texts.
    /// </summary>
    public abstract class Localizer : MonoBehaviour
    {
        public abstract void localize();

        public static bool Disabled
        {
            get { return L.Localizer.Disabled; }
        }

        public static Dictionary<string, string> GetChecksums()
        {
            return LocalizationTable.Shared.GetChecksums();
        }

        public static void SetChecksums(IEnumerable<KeyValuePair<string, string>> checksums)
        {
            LocalizationTable.Shared.SetChecksums(checksums);
        }

        public static bool BeginTransaction()
        {
            return LocalizationTable.Shared.BeginTransaction();
        }

        public static void SetPairs(IEnumerable<KeyValuePair<string, string>> pairs)
        {
            LocalizationTable.Shared.SetPairs(pairs);
        }

        public static void EndTransaction()
        {
            LocalizationTable.Shared.EndTransaction();
        }
    }
}
