/*
 * Data shape of the region lookup JSON, with each field bound to its JSON property by JsonName.
 * Number formats arrive as NumberFormatJson entries. On first access they are converted to
 * NumberFormatInfo through an explicit cast and then cached.
 */
using System.Collections.Generic;

using cardinal.src.commerce.lookup;

using System;

namespace cardinal.src.commerce.lookup
{
  public class RegionLookup
  {
    #region deserialized
    [JsonFx.Json.JsonName("country2DigitTo3Digit")]
    public Dictionary<String,String> Country2DigitTo3Digit;
    [JsonFx.Json.JsonName("currencyISOToSymbol")]
    public Dictionary<String,String> CurrencyISOToSymbol;
    [JsonFx.Json.JsonName("countryToCurrencyISO")]
    public Dictionary<String,String> CountryToCurrencyISO;
    [JsonFx.Json.JsonName("localeToShortDatePattern")]
    public Dictionary<String,String> LocaleToShortDatePattern;
    [JsonFx.Json.JsonName("localeToShortTimePattern")]
    public Dictionary<String,String> LocaleToShortTimePattern;
    [JsonFx.Json.JsonName("localeToAMDesignator")]
    public Dictionary<String,String> LocaleToAMDesignator;
    [JsonFx.Json.JsonName("localeToPMDesignator")]
    public Dictionary<String,String> LocaleToPMDesignator;
    /// <summary>
    /// Raw number-format entries, which RegionInfoUtil reads through LocaleToNumberFormatInfo
    /// instead of directly.
    /// </summary>
    [JsonFx.Json.JsonName("localeToNumberFormatInfo")]
    public Dictionary<String,NumberFormatJson> LocaleToNumberFormatJson;

    /// <summary>
    /// For each store, a list of From/To currency pairs read by
    /// RegionInfoUtil.TryGetCurrencyOverride, which allows this field, its lists and their entries
    /// to be null.
    /// </summary>
    [JsonFx.Json.JsonName("storeNameToCurrencyOverrides")]
    public Dictionary<String, List<CurrencyOverride>> StoreNameToCurrencyOverrides;
    #endregion
    #region cached
    private Dictionary<String,System.Globalization.NumberFormatInfo> _localeToNumberFormatInfo;
    /// <summary>
    /// Built once from LocaleToNumberFormatJson and reused afterwards, so later changes to the JSON
    /// dictionary are not reflected. Keys cannot collide, since the source is itself a dictionary.
    /// </summary>
    public Dictionary<String,System.Globalization.NumberFormatInfo> LocaleToNumberFormatInfo
    {
      get
      {
        if( _localeToNumberFormatInfo == null )
        {
          _localeToNumberFormatInfo = new Dictionary<String, System.Globalization.NumberFormatInfo>();
          foreach( KeyValuePair<String,NumberFormatJson> pair in this.LocaleToNumberFormatJson)
          {
            _localeToNumberFormatInfo.Add( pair.Key , (System.Globalization.NumberFormatInfo)pair.Value );
          }
        }
        return _localeToNumberFormatInfo;
      }
    }
    #endregion
  }
}
