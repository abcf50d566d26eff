namespace solnerex.core.settings {
    // Simple request for changing a setting.
    public interface ISaveSettingRequest {
        /// <summary>True if request has completed. False if this request is in progress.</summary>
        bool Completed { get; }
        /// <summary>
        /// Read together with Completed; the interface does not define Success while in progress.
        /// </summary>
        bool Success { get; }
    }

    /// <summary>
    /// NOTE: Very important that non-generic used (only) for serializing sets, use <see cref="ISetting&lt;T&gt;.Get()"/> instead
    /// </summary>
    public interface ISetting : IVersionedModel {
        object Get();
    }

    public interface ISettingDefinition
    {
        ISetting Get();
    }

    public interface ISettingDefinition<T> : ISettingDefinition
    {
        /// <summary>
        /// new hides the non-generic Get; callers through ISettingDefinition still get ISetting.
        /// </summary>
        new ISetting<T> Get();
    }

    public interface ISetting<T> : ISetting, IVersionedModel {
        new T Get();
    }
    public interface IWritableSetting : ISetting {
        ISaveSettingRequest Save();
        void Revert();

        ///<summary>Read only setting cannot be set.</summary>
        ISaveSettingRequest Set(object value);
        void SetWithoutSave(object value);

        /// <summary>
        /// Sets the setting to its default value.
        /// </summary>
        ISaveSettingRequest Delete();

        /// <summary>
        /// Sets the setting to its default value without saving.
        /// </summary>
        void DeleteWithoutSave();
    }


    public interface IWritableSetting<T> : ISetting<T>, IWritableSetting {
        /// <summary>
        /// Typed overload; a T argument binds here rather than to Set(object).
        /// </summary>
        ISaveSettingRequest Set(T value);
        void SetWithoutSave(T value);
    }
}
