/*
 * Writes log messages to the Unity console depending on their type; both methods are Conditional
 * on INTERNAL, so builds without that symbol drop the calls.
 */
using UnityEngine;

using solnerex.core.settings;

namespace solnerex.core.wargServer {
    public sealed class WargSocketLogConfiguration {
        private const LogType flags = LogType.None;
        private ISetting<bool> configSetting;
        public WargSocketLogConfiguration(ISetting<bool> configSetting, LogType initialFlags) {
        }

        [System.Diagnostics.Conditional("INTERNAL")]
        public void Log(string message, LogType type) {
            // None always logs; Serialize and Deserialize log only while configSetting is set and
            // Get() returns true; any other type never logs.
            if(LogType.None == type || (this.configSetting != null && this.configSetting.Get() && (LogType.Serialize == type || LogType.Deserialize == type))) {
                Debug.Log(message);
            }
        }

        [System.Diagnostics.Conditional("INTERNAL")]
        public void LogWarning(string message, LogType type) {
            if(LogType.None == type || (this.configSetting != null && this.configSetting.Get() && (LogType.Serialize == type || LogType.Deserialize == type))) {
                Debug.LogWarning(message);
            }
        }
    }
}
