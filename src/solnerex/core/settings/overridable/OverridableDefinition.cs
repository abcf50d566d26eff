/*
 * Wraps another setting definition so its value can be replaced at run time and restored later.
 * One OverridableSetting is built around the source's setting at construction, and every Get,
 * override call and conversion goes through that same instance.
 */
namespace solnerex.core.settings.overridable
{
    public class OverridableDefinition<T> : ISettingDefinition<T>
    {
        private readonly OverridableSetting<T> setting;

        public OverridableDefinition(ISettingDefinition<T> source)
        {
            // The source is resolved once here; later reads still pass through to that setting
            // while no override is active.
            setting = new OverridableSetting<T>(source.Get());
        }

        public OverridableSetting<T> Get()
        {
            return setting;
        }

        /// <summary>
        /// Forwarding keeps all overrides on the shared setting, so every holder of this definition
        /// sees the change.
        /// </summary>
        public void SetOverride(T value)
        {
            setting.SetOverride(value);
        }

        public void ClearOverride()
        {
            setting.ClearOverride();
        }

        public static implicit operator OverridableSetting<T>(OverridableDefinition<T> definition)
        {
            return definition.Get();
        }

        public static implicit operator T(OverridableDefinition<T> definition)
        {
            return definition.Get().Get();
        }

        ISetting<T> ISettingDefinition<T>.Get()
        {
            return setting;
        }

        ISetting ISettingDefinition.Get()
        {
            return setting;
        }
    }
}
