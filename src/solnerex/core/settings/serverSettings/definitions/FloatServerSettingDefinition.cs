/*
 * Float server setting stored in an integer slot by reinterpreting the float's 32 bits rather than
 * rounding it, so values survive the round trip exactly.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace solnerex.core.settings.serverSettings.definitions
{
    public class FloatServerSettingDefinition : ServerSettingDefinition<float>
    {
        public FloatServerSettingDefinition(int key, float defaultValue, IUniqueKeyRegistry keyRegistry = null)
            : base(key, defaultValue, keyRegistry)
        {
        }

        protected override ServerSetting<float> createSetting()
        {
            var storage = ServerSettingStorage.Find();
            var translator = new ServerSettingTranslator<float>(storage, IntBitsToFloatBits, FloatBitsToIntBits);
            return new ServerSetting<float>(Key, Default, translator.Load, translator.Store, translator.DeleteKey, storage.GetAccountID, EqualityComparer<float>.Default);
        }

        /// <summary>
        /// Both fields share offset 0, so writing one and reading the other reuses the same four
        /// bytes; e.g. 1.0f reads back as the integer 1065353216.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private class TranslationUnion
        {
            [FieldOffset(0)] public int IntValue;
            [FieldOffset(0)] public float FloatValue;

            public TranslationUnion(int value)
            {
                IntValue = value;
            }

            public TranslationUnion(float value)
            {
                FloatValue = value;
            }
        }

        /// <summary>
        /// Used when loading: the stored integer's bits become the float.
        /// </summary>
        private static float IntBitsToFloatBits(int value)
        {
            return new TranslationUnion(value).FloatValue;
        }

        /// <summary>
        /// Used when storing: the float's bits become the integer.
        /// </summary>
        private static int FloatBitsToIntBits(float value)
        {
            return new TranslationUnion(value).IntValue;
        }
    }
}
