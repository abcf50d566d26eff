// Stand-in for the game engine's Debug: logs to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every message logged, with its type, for whoever listens.</summary>
        public static event Action<string, LogType> Logged;

        private static void write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
                Console.WriteLine(text);
            else
                Console.Error.WriteLine("[{0}] {1}", type, text);
            var logged = Logged;
            if (logged != null)
                logged(text, type);
        }

        public static void Log(object message) { write(LogType.Log, message); }

        /// <summary>
        /// The context is ignored here and in the other overloads that take one; Unity uses it to
        /// point the editor at the object the message is about.
        /// </summary>
        public static void Log(object message, Object context) { write(LogType.Log, message); }

        public static void LogFormat(string format, params object[] args) { write(LogType.Log, string.Format(format, args)); }

        public static void LogWarning(object message) { write(LogType.Warning, message); }

        public static void LogWarning(object message, Object context) { write(LogType.Warning, message); }

        public static void LogWarningFormat(string format, params object[] args) { write(LogType.Warning, string.Format(format, args)); }

        public static void LogError(object message) { write(LogType.Error, message); }

        public static void LogError(object message, Object context) { write(LogType.Error, message); }

        public static void LogErrorFormat(string format, params object[] args) { write(LogType.Error, string.Format(format, args)); }

        public static void LogException(Exception exception) { write(LogType.Exception, exception); }

        public static void LogException(Exception exception, Object context) { write(LogType.Exception, exception); }

        public static void Assert(bool condition) { if (!condition) write(LogType.Assert, "Assertion failed"); }

        public static void Assert(bool condition, object message) { if (!condition) write(LogType.Assert, message); }

        /// <summary>
        /// This is always false in this stub; in Unity it is true in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }

        public static void LogErrorFormat(Object context, string format, params object[] args) { write(LogType.Error, string.Format(format, args)); }

        public static void LogFormat(Object context, string format, params object[] args) { write(LogType.Log, string.Format(format, args)); }
    }
}
