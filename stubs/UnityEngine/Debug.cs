// Stands in for the engine's Debug: log lines go to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Console.WriteLine("Warning: " + string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.Error.WriteLine("Error: " + string.Format(format, args));
        }
    }
}
