namespace solnerex.core.util
{
    /// <summary>
    /// Settings of the operating system for the program's own files.
    /// </summary>
    public static class OSUtils
    {
        /// <summary>
        /// Keeps a file that can be fetched again out of the device's backups. Only mobile
        /// devices back up the program's files; on a desktop there is no such flag to set.
        /// </summary>
        public static void SetNoBackupFlag(string path)
        {
        }
    }
}
