namespace solnerex.core.settings
{
	public interface ISetting : IVersionedModel
	{
		/// <summary>
		/// Get the value of this setting.
		/// 
		/// This function returns an object. To get a statically typed object, use ISetting<T> instead.
		/// </summary>
		object Get();
	}


	/// <summary>
	/// This generic Get hides the object-returning ISetting.Get. Callers holding only ISetting get
	/// the value as object.
	/// </summary>
	public interface ISetting<T> : ISetting, IVersionedModel
	{
		/// <summary>
		/// Gets the value of this setting.
		/// </summary>
		T Get();
	}

	/// <summary>
	/// The typed definition below redeclares Get with new, so a typed reference returns
	/// ISetting&lt;T&gt;.
	/// </summary>
	public interface ISettingDefinition
	{

		ISetting Get();

	}

	public interface ISettingDefinition<T> : ISettingDefinition
	{
		/// <summary>
		/// Gets the value of this setting definition. 
		/// 
		/// Subsequent calls to Get should return the same instance to avoid allocating settings as garbage.
		/// </summary>
		new ISetting<T> Get();
	}


	/// <summary>
	/// Save, Set and Delete write to storage and return a request to watch. The WithoutSave
	/// variants only change the in-memory value.
	/// </summary>
	public interface IWritableSetting : ISetting, IVersionedModel
	{
		/// <summary>
		/// Writes this setting to storage.
		/// </summary>
		ISaveSettingRequest Save();

		/// <summary>
		/// Revert to the last saved value. 
		/// No-op if we don't have a saved value to revert to.
		/// </summary>
		void Revert();

		/// <summary>
		/// Sets the saved value of this setting.
		/// </summary>
		ISaveSettingRequest Set(object value);

		/// <summary>
		/// Non-persistent version of Set.
		/// </summary>
		void SetWithoutSave(object value);

		/// <summary>
		/// Deletes any saved value of this setting. Setting falls back to default value.
		/// </summary>
		ISaveSettingRequest Delete();

		/// <summary>
		/// Non-persistent version of Delete.
		/// </summary>
		void DeleteWithoutSave();
	}

	/// <summary>
	/// The typed Set and SetWithoutSave hide the object overloads, so a call with a T argument
	/// binds to these.
	/// </summary>
	public interface IWritableSetting<T> : ISetting<T>, IWritableSetting, ISetting, IVersionedModel
	{
		new ISaveSettingRequest Set(T value);

		new void SetWithoutSave(T value);
	}
}
