/*
 * Binds a key to a versioned config and turns the text stored under that key into typed settings.
 * The typed base class keeps a default value and creates its ConfigSetting lazily through
 * createSetting, which subclasses implement by passing load as the loader. load reads the raw text
 * from the config, and the subclass's convert parses it. Every typed definition uses the shared
 * static defaultConfig, so InitializeDefaultConfig must run before any of them is constructed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace solnerex.core.settings.config.definitions
{
    public abstract class ConfigDefinition : ISettingDefinition
    {
        #region Members

        protected readonly IVersionedConfig config;

        readonly string key;

        protected static IVersionedConfig defaultConfig;

        #endregion


        #region Construction

        protected ConfigDefinition(IVersionedConfig config, string key)
        {
            if (config == null)
            {
                // Reached when a typed definition is built before InitializeDefaultConfig, because
                // those pass the static defaultConfig.
                throw new ArgumentNullException();
            }

            assertValidKey(key);

            this.config = config;
            this.key = key;
        }

        #endregion

        #region Properties
        public string Key { get { return key; } }
        #endregion

        #region Statics

        static void assertValidKey(string key)
        {
            // The key check runs only in debug builds or the editor; release builds accept a null
            // or empty key.
            if (Debug.isDebugBuild || Application.isEditor)
            {
                if (key == null || key.Length == 0)
                { 
                    throw new ArgumentException("Key cannot be empty.");
                }
            }
        }
        public static void InitializeDefaultConfig(string directory, string filename)
        {
            // The first call wins; later calls keep the existing config and only log, so their
            // directory and filename are ignored.
            if (defaultConfig == null)
            {
                defaultConfig = new VersionedConfig(directory, filename);
            }
            else
            {
                Debug.Log("Default Config already set.");
            }
        }
        #endregion

        #region ISettingDefinition members
        ISetting ISettingDefinition.Get()
        {
            return getGeneric();
        }
        protected abstract ISetting getGeneric();

        #endregion
    }
    public abstract class ConfigDefinition<T> : ConfigDefinition, ISettingDefinition<T>
    {
        #region Members
        readonly T defaultValue;

        readonly IEqualityComparer<T> comparer;

        /// <summary>
        /// Created on the first Get and reused afterwards, so every caller shares one setting
        /// instance.
        /// </summary>
        ConfigSetting<T> setting;

        #endregion

        #region Construction

        protected ConfigDefinition(string key, T defaultValue, IEqualityComparer<T> comparer = null) : base(defaultConfig, key)
        {
            this.defaultValue = defaultValue;
            this.comparer = comparer;
        }

        #endregion

        #region Properties

        public T Default
        {
            get { return defaultValue;  }
        }

        public IEqualityComparer<T> ComparerOverride
        {
            get { return comparer; }
        }
        #endregion

        #region Methods

        public ConfigSetting<T> Get()
        {
            if (setting == null)
            {
                setting = createSetting();
            }

            return setting;
        }
        /// <summary>
        /// Loader passed to each setting: returns true with the converted value only when the key
        /// exists in the config and convert accepts its text; otherwise returns default(T) and
        /// false.
        /// </summary>
        protected bool load(string key, out T value)
        {
            string stored;
            if (config.Get(key, out stored) && convert(stored, out value))
            {
                return true;
            }

            value = default(T);
            return false;
        }
        #endregion

        #region Abstract
        protected abstract ConfigSetting<T> createSetting();
        protected abstract bool convert(string stored, out T value);
        protected override ISetting getGeneric()
        {
            return Get();
        }
        #endregion

        #region Casts
        public static implicit operator ConfigSetting<T>(ConfigDefinition<T> definition)
        {
            return definition.Get();
        }

        /// <summary>
        /// Reads the current value through the cached setting, so a definition can be used wherever
        /// a T is expected.
        /// </summary>
        public static implicit operator T(ConfigDefinition<T> definition)
        {
            return definition.Get().Get();
        }
        #endregion

        #region ISettingDefinition<> members

        ISetting<T> ISettingDefinition<T>.Get()
        {
            return this.Get();
        }
        #endregion
    }
}
