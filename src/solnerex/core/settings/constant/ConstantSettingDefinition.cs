/*
 * Definition that builds one constant setting up front and hands out that same instance on every
 * Get, through both typed and untyped interfaces.
 */
namespace solnerex.core.settings.constant
{
    public class ConstantSettingDefinition<T> : ISettingDefinition<T>
    {
        private readonly ConstantSetting<T> setting;

        public ConstantSettingDefinition(T value)
        {
            setting = new ConstantSetting<T>(value);
        }


        public ConstantSetting<T> Get()
        {
            return setting;
        }

        ISetting<T> ISettingDefinition<T>.Get()
        {
            return Get();
        }

        ISetting ISettingDefinition.Get()
        {
            return Get();
        }

        /// <summary>
        /// Two conversions let the definition be passed directly as the raw value or as its
        /// setting; both read the single stored setting.
        /// </summary>
        public static implicit operator T(ConstantSettingDefinition<T> definition)
        {
            return definition.Get().Get();
        }

        public static implicit operator ConstantSetting<T>(ConstantSettingDefinition<T> definition)
        {
            return definition.Get();
        }
    }
}
