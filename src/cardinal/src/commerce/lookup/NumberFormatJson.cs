/*
 * Carries number and currency formatting settings read from JSON under camelCase keys, and
 * converts implicitly into a NumberFormatInfo so the settings can go wherever .NET formatting
 * takes a format provider. The conversion copies each field into a fresh, writable
 * NumberFormatInfo. Any property not listed here keeps that new object's invariant-culture
 * default.
 */
using System;
using System.Globalization;
using JsonFx.Json;

namespace cardinal.src.commerce.lookup
{
    [Serializable]
    public class NumberFormatJson
    {
        [JsonName("currencyGroupSeparator")]
        public string CurrencyGroupSeparator;

        [JsonName("numberGroupSeparator")]
        public string NumberGroupSeparator;

        [JsonName("percentGroupSeparator")]
        public string PercentGroupSeparator;

        [JsonName("currencySymbol")]
        public string CurrencySymbol;

        [JsonName("currencyDecimalSeparator")]
        public string CurrencyDecimalSeparator;

        [JsonName("numberDecimalSeparator")]
        public string NumberDecimalSeparator;

        [JsonName("percentDecimalSeparator")]
        public string PercentDecimalSeparator;

        [JsonName("currencyPositivePattern")]
        public int CurrencyPositivePattern;

        [JsonName("currencyNegativePattern")]
        public int CurrencyNegativePattern;

        [JsonName("currencyDecimalDigits")]
        public int CurrencyDecimalDigits;

        /// <summary>
        /// NumberFormatInfo throws ArgumentNullException when a separator or symbol is set to null.
        /// It throws ArgumentOutOfRangeException for out-of-range values, for example
        /// CurrencyPositivePattern outside 0 to 3 or CurrencyDecimalDigits outside 0 to 99. The
        /// JSON therefore has to supply every field with a valid value.
        /// </summary>
        public static implicit operator NumberFormatInfo(NumberFormatJson json)
        {
            var nfi = new NumberFormatInfo();
            nfi.CurrencyGroupSeparator = json.CurrencyGroupSeparator;
            nfi.NumberGroupSeparator = json.NumberGroupSeparator;
            nfi.PercentGroupSeparator = json.PercentGroupSeparator;
            nfi.CurrencySymbol = json.CurrencySymbol;
            nfi.CurrencyDecimalSeparator = json.CurrencyDecimalSeparator;
            nfi.NumberDecimalSeparator = json.NumberDecimalSeparator;
            nfi.PercentDecimalSeparator = json.PercentDecimalSeparator;
            nfi.CurrencyPositivePattern = json.CurrencyPositivePattern;
            nfi.CurrencyNegativePattern = json.CurrencyNegativePattern;
            nfi.CurrencyDecimalDigits = json.CurrencyDecimalDigits;
            return nfi;
        }
    }
}
