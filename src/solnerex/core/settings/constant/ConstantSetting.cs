/*
 * Setting whose value is fixed at construction and whose version is always 1, so anything watching
 * versions never sees it change.
 */
namespace solnerex.core.settings.constant
{
    public class ConstantSetting<T> : ISetting<T>
    {
        private readonly T value;

        public ConstantSetting(T value)
        {
            this.value = value;
        }


        object ISetting.Get()
        {
            return Get();
        }

        public T Get()
        {
            return value;
        }

        ulong IVersionedModel.Version
        {
            get { return 1; }
        }

        /// <summary>
        /// Lets a constant setting be used wherever a plain T is expected, by reading its stored
        /// value.
        /// </summary>
        public static implicit operator T(ConstantSetting<T> setting)
        {
            return setting.Get();
        }
    }
}
