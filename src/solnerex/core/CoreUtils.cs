using System;

namespace solnerex.core
{
    public static class CoreUtils
    {
        /// <summary>
        /// The type's name with the names of the types it is nested in, outermost first.
        /// </summary>
        public static string GetTypeTree(Type type)
        {
            return type.DeclaringType == null ? type.Name : GetTypeTree(type.DeclaringType) + "." + type.Name;
        }

        /// <summary>
        /// True on Windows when the system folder holds Wine's own configuration program.
        /// </summary>
        public static bool RunningInWine()
        {
            return OperatingSystem.IsWindows() && System.IO.File.Exists(System.IO.Path.Combine(Environment.SystemDirectory, "winecfg.exe"));
        }
    }
}
