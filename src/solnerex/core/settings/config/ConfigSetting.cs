using System.Collections.Generic;

namespace solnerex.core.settings.config
{
    /// A `VersionedModel` backed by the immutable "config system" and fallback to a supplied default value.
    /// 
    /// - backed by CONFIG (separate source of truth)
    /// - uses settings to get access to the value
    /// - offers cacheing as the values are, by definition, immutable for a given configuration fetch
    /// - marks dirty (only at the end), so can be used with other systems wanting to cache their values
    /// - overrides VersionedModel, so can also be a building block for larger versioned models
    /// 
    public class ConfigSetting<T> : VersionedModel, ISetting<T>
    {
        // MARK: Loading & Cacheing
        public delegate bool Load(string key, out T value);
        private readonly Load load;
        private readonly string key;
        private readonly T defaultValue;
        private readonly IEqualityComparer<T> comparer;
        private bool cached;
        /// <summary>
        /// Remembered only to spot changes between loads; Get never returns it.
        /// </summary>
        private T cachedValue;

        public ConfigSetting(
            string key, 
            T defaultValue, 
            Load load, 
            IEqualityComparer<T> comparer)
        {
            this.key = key;
            this.defaultValue = defaultValue;
            this.load = load;
            this.comparer = comparer;
        }

        private void cache(T value)
        {
            // The first load never marks dirty; a later load that differs under the comparer does.
            if (cached && !comparer.Equals(value, cachedValue))
                markDirty();

            cached = true;
            cachedValue = value;
        }

        public virtual T Get()
        {
            T value;
            // A failed load falls back to the default, and that default is cached like any loaded
            // value.
            if (!load(key, out value))
            {
                value = defaultValue;
            }
            cache(value);
            return value;
        }
        object ISetting.Get()
        {
            return Get();
        }

        public static implicit operator T(ConfigSetting<T> setting)
        {
            return setting.Get();
        }

        public override ulong Version
        {
            get {
                // Reloads first, so reading Version also picks up a changed config value.
                Get();
                return base.Version;
            }
        }
    }
}
