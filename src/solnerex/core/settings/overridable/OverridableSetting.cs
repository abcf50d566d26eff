/*
 * Setting that returns either a locally set override or its source's current value, with a version
 * that moves when either one changes.
 */
namespace solnerex.core.settings.overridable
{
    public class OverridableSetting<T> : ISetting<T>
    {
        private readonly ISetting<T> source;
        private bool overridden;
        private T overrideValue = default(T);
        /// <summary>
        /// Starts at 1 and is added to the source's version; e.g. a constant source (version 1)
        /// reads 2, and 3 after one SetOverride.
        /// </summary>
        private ulong version = 1;

        public OverridableSetting(ISetting<T> source)
        {
            this.source = source;
        }

        public void SetOverride(T value)
        {
            // Every call bumps the version, even when the value is unchanged.
            overridden = true;
            overrideValue = value;
            version++;
        }

        public void ClearOverride()
        {
            // Clearing when nothing is overridden leaves the version alone, so watchers don't see
            // a change that didn't happen.
            if (overridden)
            {
                overridden = false;
                version++;
            }
        }

        public T Get()
        {
            return overridden ? overrideValue : source.Get();
        }

        public ulong Version
        {
            get { return source.Version + version; }
        }

        public static implicit operator T(OverridableSetting<T> setting)
        {
            return setting.Get();
        }

        object ISetting.Get()
        {
            return Get();
        }
    }
}
