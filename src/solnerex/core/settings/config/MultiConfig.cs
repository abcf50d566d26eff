using System;
using UnityEngine;

namespace solnerex.core.settings.config
{
    /// <summary>
    /// Picks the directory the config files are read from: the one named after "-config" on the
    /// command line, else the streaming assets folder.
    /// </summary>
    public static class MultiConfig
    {
        public static string GetDirectory()
        {
            string[] args = Environment.GetCommandLineArgs();
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "-config")
                {
                    return args[i + 1];
                }
            }

            return Application.streamingAssetsPath;
        }
    }
}
