namespace solnerex.core.settings.playerPrefs.definitions
{
    /// <summary>
    /// A player preference of type T: its setting is created once, on first use, by the subclass.
    /// </summary>
    public abstract class PrefDefinition<T> : PrefDefinition, ISettingDefinition<T>
    {
        private readonly T defaultValue;

        private PrefSetting<T> setting;

        /// <summary>
        /// The definitions in the tree pass null for save and namespacePostfix; the setting's
        /// storage and namespace come from createSetting and namespaceSetting.
        /// </summary>
        protected PrefDefinition(string key, bool isAccountSetting, T defaultValue, object save = null, string namespacePostfix = null, ISetting<string> namespaceSetting = null)
            : base(key, isAccountSetting, namespaceSetting)
        {
            this.defaultValue = defaultValue;
        }

        public T Default
        {
            get { return defaultValue; }
        }

        public PrefSetting<T> Get()
        {
            if (setting == null)
            {
                setting = createSetting();
            }

            return setting;
        }

        public SaveRequest Set(T value)
        {
            return Get().Set(value);
        }

        public void SetWithoutSave(T value)
        {
            Get().SetWithoutSave(value);
        }

        public SaveRequest Save()
        {
            return Get().Save();
        }

        public SaveRequest Delete()
        {
            return Get().Delete();
        }

        protected abstract PrefSetting<T> createSetting();

        protected override IWritableSetting get()
        {
            return Get();
        }

        ISetting<T> ISettingDefinition<T>.Get()
        {
            return Get();
        }

        /// <summary>
        /// Reading a definition as T reads the current value.
        /// </summary>
        public static implicit operator T(PrefDefinition<T> definition)
        {
            return definition.Get().Get();
        }
    }
}
