/*
 * Logging contract taking a Unity LogType level and a message, optionally with format arguments.
 */
using UnityEngine;

namespace solnerex.core.logging {
    public interface IEditorLogger {
        void Log(LogType level, string s);
        void Log(LogType level, string s, params object[] args);
    }
}
