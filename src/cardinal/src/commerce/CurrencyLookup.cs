/*
 * Turns the ISO currency symbol reported by a RegionInfo into a three-letter code. Some reported
 * values are English currency names rather than codes, and these are mapped through a fixed table.
 * Any other value that is not three characters long, or that equals "som", is replaced by the
 * caller's fallback. Everything else passes through unchanged.
 */
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

namespace cardinal.src.commerce
{
  public static class CurrencyLookup
  {
    /// <summary>
    /// Order matters here, because the name table is consulted before the length check. For
    /// example, "Euro" becomes EUR with a warning, "EURO" is not a key and has four characters so
    /// it gives fallbackCurrency, and "JPY" is returned unchanged. region must be non-null, and its
    /// ISOCurrencySymbol is used as a dictionary key.
    /// </summary>
    public static string GetISOCurrencySymbol(RegionInfo region, string fallbackCurrency)
    {
      string isoCurrencySymbol;
      string normalized;

      if (Currency_EnglishNameToISOSymbol.TryGetValue(region.ISOCurrencySymbol, out normalized))
      {
        Debug.LogWarningFormat("RegionInfo.ISOCurrencySymbol is returning bad value {0}, converting to {1}",
          region.ISOCurrencySymbol, normalized);
        isoCurrencySymbol = normalized;
      }
      else if (
        region.ISOCurrencySymbol.Length != 3 ||
        region.ISOCurrencySymbol == "som")
      {
        // This case is logged at error level rather than as a warning, since the reported value is
        // discarded entirely and the caller's currency is used instead.
        Debug.LogErrorFormat("RegionInfo.ISOCurrencySymbol is returning bad value {0}, falling back to {1}",
          region.ISOCurrencySymbol, fallbackCurrency);
        isoCurrencySymbol = fallbackCurrency;
      }
      else
      {
        isoCurrencySymbol = region.ISOCurrencySymbol;
      }
      return isoCurrencySymbol;
    }

    #region hackery

    /// <summary>
    /// The keys are matched case-sensitively with the default comparer. Both "U.S. Dollar" and "US
    /// Dollar" map to USD. The table is static and shared by every call.
    /// </summary>
    private static Dictionary<string, string> Currency_EnglishNameToISOSymbol =
      new Dictionary<string, string>
      {
        {"Albanian Lek", "ALL"},
        {"Algerian Dinar", "DZD"},
        {"Argentine Peso", "ARS"},
        {"Armenian Dram", "AMD"},
        {"Australian Dollar", "AUD"},
        {"Azerbaijanian Manat", "AZN"},
        {"Bahraini Dinar", "BHD"},
        {"Belarussian Ruble", "BYR"},
        {"Belize Dollar", "BZD"},
        {"Boliviano", "BOB"},
        {"Brunei Dollar", "BND"},
        {"Bulgarian Lev", "BGN"},
        {"Canadian Dollar", "CAD"},
        {"Chilean Peso", "CLP"},
        {"Colombian Peso", "COP"},
        {"Costa Rican Colon", "CRC"},
        {"Croatian Kuna", "HRK"},
        {"Czech Koruna", "CZK"},
        {"Danish Krone", "DKK"},
        {"Dominican Peso", "DOP"},
        {"Egyptian Pound", "EGP"},
        {"Estonian Kroon", "EEK"},
        {"Ethiopian Birr", "ETB"},
        {"Euro", "EUR"},
        {"Guatemalan Quetzal", "GTQ"},
        {"Honduran Lempira", "HNL"},
        {"Hong Kong Dollar", "HKD"},
        {"Hungarian Forint", "HUF"},
        {"Icelandic Krona", "ISK"},
        {"Indian Rupee", "INR"},
        {"Indonesian Rupiah", "IDR"},
        {"Iranian Rial", "IRR"},
        {"Iraqi Dinar", "IQD"},
        {"Israeli New Shekel", "ILS"},
        {"Jamaican Dollar", "JMD"},
        {"Japanese Yen", "JPY"},
        {"Jordanian Dinar", "JOD"},
        {"Kenyan Shilling", "KES"},
        {"Korean Won", "KRW"},
        {"Kuwaiti Dinar", "KWD"},
        {"Lari", "GEL"},
        {"Latvian Lats", "LVL"},
        {"Lebanese Pound", "LBP"},
        {"Libyan Dinar", "LYD"},
        {"Lithuanian Litas", "LTL"},
        {"Macao Pataca", "MOP"},
        {"Macedonian Denar", "MKD"},
        {"Malaysian Ringgit", "MYR"},
        {"Mexican Peso", "MXN"},
        {"Moroccan Dirham", "MAD"},
        {"New Taiwan Dollar", "TWD"},
        {"New Zealand Dollar", "NZD"},
        {"Nicaraguan Cordoba Oro", "NIO"},
        {"Norwegian Krone", "NOK"},
        {"Omani Rial", "OMR"},
        {"PRC Renminbi", "CNY"},
        {"Pakistan Rupee", "PKR"},
        {"Panamanian Balboa", "PAB"},
        {"Paraguay Guarani", "PYG"},
        {"Peruvian Nuevo Sol", "PEN"},
        {"Peso Uruguayo", "UYU"},
        {"Philippine Peso", "PHP"},
        {"Polish Zloty", "PLN"},
        {"Qatari Rial", "QAR"},
        {"Real", "BRL"},
        {"Romanian Leu", "RON"},
        {"Rufiyaa", "MVR"},
        {"Russian Ruble", "RUB"},
        {"Saudi Riyal", "SAR"},
        {"Serbian Dinar", "RSD"},
        {"Singapore Dollar", "SGD"},
        {"South African Rand", "ZAR"},
        {"Swedish Krona", "SEK"},
        {"Swiss Franc", "CHF"},
        {"Syrian Pound", "SYP"},
        {"Tenge", "KZT"},
        {"Thai Baht", "THB"},
        {"Trinidad Dollar", "TTD"},
        {"Tugrik", "MNT"},
        {"Tunisian Dinar", "TND"},
        {"Turkish Lira", "TRY"},
        {"U.S. Dollar", "USD"},
        {"UAE Dirham", "AED"},
        {"UK Pound Sterling", "GBP"},
        {"US Dollar", "USD"},
        {"Ukrainian Hryvnia", "UAH"},
        {"Uzbekistan Som", "UZS"},
        {"Venezuelan Bolivar", "VEF"},
        {"Vietnamese Dong", "VND"},
        {"Yemeni Rial", "YER"},
        {"Zimbabwe Dollar", "ZWL"},
        {"som", "KGS"}
      };

    #endregion
  }
}
