/*
 * Lets the base auto-open logic proceed only while Prefs.DisableBugManager is false; the setting
 * object is fetched in Start and read on each check.
 */
using solnerex.core.settings.config;
using solnerex.core.settings.config.definitions;
using solnerex.core.util;
using zen.src.preferences;

namespace cardinal.src.cheats
{
	public class LogAutoOpenWithConfig : LogAutoOpen
	{
		private ConfigSetting<bool> disabled;

		private void Start() { disabled = Prefs.DisableBugManager; }

		protected override bool shouldOpen { get { return !disabled; } }
	}
}
