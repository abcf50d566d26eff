/*
 * Holds a value fixed at construction and returns it from both the untyped and the typed Get.
 */
namespace solnerex.core.settings
{
    public class RuntimeSetting<T> : ISetting<T>
    {
        #region Construction

        public RuntimeSetting(T val)
        {
            this.val = val;
        }

        #endregion

        #region ISetting<T> Members

        object ISetting.Get()
        {
            return val;
        }
        T ISetting<T>.Get()
        {
            return val;
        }
        /// <summary>
        /// Always 1, since the readonly value cannot change after construction.
        /// </summary>
        ulong IVersionedModel.Version
        {
            get { return 1; }
        }

        #endregion

        #region Members

        readonly T val;

        #endregion

    }
}
