namespace solnerex.core.settings.serverSettings.definitions
{
    /// <summary>
    /// A server setting of type T: its setting is created once, on first use, by the subclass.
    /// </summary>
    public abstract class ServerSettingDefinition<T> : ServerSettingDefinition, ISettingDefinition<T>
    {
        private readonly T defaultValue;

        private ServerSetting<T> setting;

        protected ServerSettingDefinition(int key, T defaultValue, IUniqueKeyRegistry keyRegistry)
            : base(key, keyRegistry)
        {
            this.defaultValue = defaultValue;
        }

        public T Default
        {
            get { return defaultValue; }
        }

        public ServerSetting<T> Get()
        {
            if (setting == null)
            {
                setting = createSetting();
            }

            return setting;
        }

        public save.SaveRequest Set(T value)
        {
            return Get().Set(value);
        }

        protected abstract ServerSetting<T> createSetting();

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
        public static implicit operator T(ServerSettingDefinition<T> definition)
        {
            return definition.Get().Get();
        }

        public save.SaveRequest Save()
        {
            return Get().Save();
        }
    }
}
