/*
 * Builds relative bundle paths for a locale, falling back to the en_US bundle when the given
 * locale is not the current one.
 */
namespace solnerex.core.bundles
{
    public static class AssetBundleUtil
	{
        public static string GetPathMap(TextLocalization.Locale locale, string localeStr, string name)
        {
            string pathMap = string.Empty;
            // For localeStr "fr_FR" and name "ui" this yields "fr_FR/ui.unity3d"; the empty check
            // below can only fire when the locale did not match.
            if (locale == TextLocalization.CurrentLocale)
            {
                pathMap = string.Format("{0}/{1}.unity3d", localeStr, name);
            }
            if (string.IsNullOrEmpty(pathMap))
            {
                pathMap = string.Format("en_US/{0}.unity3d", name);
            }
            return pathMap;
        }

        public static string GetAltPathMap(TextLocalization.Locale alt_locale, string alt_localeStr, string name)
		{
            string alt_pathMap = string.Empty;
            // Same rule, but the path sits under streamingAssetsPath and the file name repeats the
            // locale, e.g. "fr_FR/fr_FR_ui.unity3d".
            if (alt_locale == TextLocalization.CurrentLocale)
            {
                var path = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, alt_localeStr + "/" + alt_localeStr + "_" + name + ".unity3d");
                alt_pathMap = path;

            }
            if (string.IsNullOrEmpty(alt_pathMap))
            {
                var path = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath, "en_US/en_US_" + name + ".unity3d");
                alt_pathMap = path;

            }
            return alt_pathMap;
        }
    }
}
