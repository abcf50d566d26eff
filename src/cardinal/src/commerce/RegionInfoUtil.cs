/*
 * Static helpers that answer regional questions from a JSON table loaded lazily from Resources.
 * They cover country code conversion, the ISO currency per country, currency graphic symbols,
 * number formats for a country, date and time patterns per locale, and per-store currency
 * overrides. The public lookups call assertLookup first, which parses the table once. The table is
 * cached only after its required dictionaries are confirmed present, so a failed load throws and
 * is attempted again on the next call. Number formatting combines formatters from the table with
 * the platform's specific cultures, preferring one in the user's language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using UnityEngine;

using solnerex.core.data.readonlyWrappers;

using cardinal.src.commerce.lookup;

using JsonFx;

namespace cardinal.src.commerce
{
  public static class RegionInfoUtil
  {
    /// <summary>
    /// Pairs a locale name with the number format to use for it, whether that format comes from the
    /// table or from a CultureInfo.
    /// </summary>
    private class CurrencyFormatter
    {
      public readonly string Name;
      public readonly NumberFormatInfo NumberFormat;

      public CurrencyFormatter(string name, NumberFormatInfo numberFormat)
      {
        this.Name = name;
        this.NumberFormat = numberFormat;
      }

      public CurrencyFormatter(CultureInfo culture)
        : this(culture.Name, culture.NumberFormat)
      {}

      public bool HasCountry(string countryCode)
      {
        // Uses a case-insensitive suffix match on the locale name, so "en-US" matches country
        // "us".
        return Name.EndsWith(countryCode, StringComparison.OrdinalIgnoreCase);
      }
    }

    /**
     * Used to prevent us from parsing until we actually need to.
     */
    private static void assertLookup()
    {
      // lookup is assigned only after every check passes. A missing or malformed resource
      // therefore throws on each call instead of leaving a partially checked table cached.
      if( lookup == null )
      {
        const string LOOKUP_PATH = "Commerce/RegionLookup";
        TextAsset text = Resources.Load<TextAsset>( LOOKUP_PATH );
        if( text == null )
        {
          throw new Exception( "TextAsset does not exist: Resources/" + LOOKUP_PATH );
        }
        RegionLookup assigned_lookup = JSON.Deserialize<RegionLookup>(text.text);
        if( assigned_lookup == null )
        {
          throw new Exception( "RegionLookup could not be parsed." );
        }
        // Only these three dictionaries are required. The date, time, number-format and override
        // tables are not checked here.
        if( assigned_lookup.Country2DigitTo3Digit == null )
        {
          throw new Exception( "RegionLookup does not contain country2DigitTo3Digit" );
        }
        if( assigned_lookup.CountryToCurrencyISO == null )
        {
          throw new Exception( "RegionLookup does not contain countryToCurrencyISO" );
        }
        if( assigned_lookup.CurrencyISOToSymbol == null )
        {
          throw new Exception( "RegionLookup does not contain currencyISOToSymbol" );
        }
        lookup = assigned_lookup;
      }
    }

    /// <summary>
    /// Works in two steps: the two-letter code is converted to its three-letter form, which is then
    /// looked up for a currency. If either step misses, the method returns false and currency is
    /// null.
    /// </summary>
    public static bool TryGetISOCurrency(string countryCode, out string currency)
    {
      assertLookup();
      string tCountry3Digit;
      if (lookup.Country2DigitTo3Digit.TryGetValue(countryCode, out tCountry3Digit))
      {
        return lookup.CountryToCurrencyISO.TryGetValue(tCountry3Digit, out currency);
      }
      currency = null;
      return false;
    }

    public static bool TryCurrencyISOToSymbol(string currencyIso, out string currencySymbol)
    {
      assertLookup();
      return lookup.CurrencyISOToSymbol.TryGetValue(currencyIso, out currencySymbol);
    }

    /// <summary>
    /// Lazily yields the table's formatters for the country first, then specific platform cultures
    /// whose name ends with the code. Cultures whose name is already among the table's entries are
    /// skipped, so the table's format wins for the same locale. The All check re-enumerates
    /// manualFormatters for each culture.
    /// </summary>
    private static IEnumerable<CurrencyFormatter> CulturesForCountryCode(string countryCode,
      IEnumerable<CultureInfo> cultures)
    {
      IEnumerable<CurrencyFormatter> manualFormatters = getManualFormatters(countryCode);

      foreach (CurrencyFormatter formatter in manualFormatters)
        yield return formatter;

      foreach (CultureInfo culture in cultures)
      {
        // Neutral cultures have no region suffix to match, so they are skipped.
        if (culture.IsNeutralCulture)
          continue;

        if (culture.Name.EndsWith(countryCode, StringComparison.OrdinalIgnoreCase) && manualFormatters.All(
          formatter => {return !String.Equals(formatter.Name, culture.Name);}))
        {
          yield return new CurrencyFormatter(culture);
        }
      }
    }

    /// <summary>
    /// Returns the first candidate whose name starts with the language's first two letters. Failing
    /// that, it returns the first candidate of any language and logs a warning. For example, with
    /// country "CA" and candidates listed as en-CA then fr-CA, language fr-FR picks fr-CA, while
    /// de-DE gets en-CA plus a warning.
    /// </summary>
    public static bool TryGetCurrencyFormatter(string countryCode, CultureInfo language, out NumberFormatInfo formatter)
    {
      bool found = false;
      IEnumerable<CurrencyFormatter> cultures = CulturesForCountryCode(countryCode, CultureInfo.GetCultures(CultureTypes.SpecificCultures));
      CurrencyFormatter bestPossibility = null;
      bool foundLanguageMatch = false;
      // language's name must be at least two characters long, otherwise Substring throws.
      string languageString = language.ToString().Substring(0,2);
      foreach (CurrencyFormatter matchingCulture in cultures)
      {
          // always prefer returning the language that's available to us over the functional currency
          if (matchingCulture.Name.StartsWith(languageString, StringComparison.OrdinalIgnoreCase))
          {
              bestPossibility = matchingCulture;
              foundLanguageMatch = true;
              found = true;
              break;
          }
        // always prefer returning the first culture entry for the specified locale.
        if (!found)
        {
          bestPossibility = matchingCulture;
          found = true;
        }
      }
      if (found)
      {
        formatter = bestPossibility.NumberFormat;
        if (!foundLanguageMatch)
        {
          Debug.LogWarningFormat("Couldn't find CultureInfo for language {0} and countryCode {1}, falling back to {2}", language.TwoLetterISOLanguageName, countryCode, bestPossibility.Name);
        }
      }
      else
      {
        formatter = null;
      }
      return found;
    }

    /// <summary>
    /// Returns the live key collection of the country-to-currency table. Its keys are the
    /// three-letter codes, since TryGetISOCurrency looks them up after converting from two letters.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, string>.KeyCollection GetSupportedCountryCodes()
    {
      assertLookup();
      return lookup.CountryToCurrencyISO.Keys;
    }

    /// <summary>
    /// An unknown code falls back to the entry for "US". If the table lacks "US" as well, the
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public static string Country2DigitTo3Digit(string country2Digit)
    {
      assertLookup();
      string tCountry3Digit = null;
      if (!lookup.Country2DigitTo3Digit.TryGetValue(country2Digit, out tCountry3Digit))
      {
        tCountry3Digit = lookup.Country2DigitTo3Digit["US"];
      }
      return tCountry3Digit;
    }

    private static IEnumerable<CurrencyFormatter> getManualFormatters(string countryCode)
    {
      // Like the other lookups, this one calls assertLookup, so the lookup is loaded on first use.
      assertLookup();
      // LocaleToNumberFormatInfo converts the JSON formats on its first access. Every locale key
      // ending in the country code, ignoring case, yields one formatter.
      foreach(KeyValuePair<string, NumberFormatInfo> pair in lookup.LocaleToNumberFormatInfo)
      {
        if (pair.Key.EndsWith(countryCode, StringComparison.OrdinalIgnoreCase))
        {
          yield return new CurrencyFormatter(pair.Key, pair.Value);
        }
      }
    }

    /// <summary>
    /// Starts from a new, culture-independent DateTimeFormatInfo and overrides only the fields the
    /// table holds for this exact locale key.
    /// </summary>
    public static DateTimeFormatInfo GetDateTimeFormatInfo(string locale)
    {
      assertLookup();
      DateTimeFormatInfo dateTimeFormatInfo = new DateTimeFormatInfo();
      string shortDatePattern;
      if( lookup.LocaleToShortDatePattern.TryGetValue( locale , out shortDatePattern ) )
      {
        dateTimeFormatInfo.ShortDatePattern = shortDatePattern;
      }
      string shortTimePattern;
      if(lookup.LocaleToShortTimePattern.TryGetValue(locale,out shortTimePattern))
      {
        dateTimeFormatInfo.ShortTimePattern = shortTimePattern;
      }
      string amDesignator;
      if(lookup.LocaleToAMDesignator.TryGetValue(locale,out amDesignator))
      {
        dateTimeFormatInfo.AMDesignator = amDesignator;
      }
      string pmDesignator;
      // The PM table is null-checked, while the short date, short time and AM tables are read
      // directly.
      if(lookup.LocaleToPMDesignator != null && lookup.LocaleToPMDesignator.TryGetValue(locale,out pmDesignator))
      {
        dateTimeFormatInfo.PMDesignator = pmDesignator;
      }
      return dateTimeFormatInfo;
    }

    /// <summary>
    /// Stays null until the first successful assertLookup, then is shared by every call.
    /// </summary>
    private static RegionLookup lookup = null;
    private static readonly ReadOnlyHashSet<string> storesThatSupportCurrencyOverride;

    static RegionInfoUtil ()
    {
      // The set uses a case-insensitive comparer, so "Steam" and "STEAM" both count as supported.
      HashSet<string> stores = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      stores.Add("steam");
      storesThatSupportCurrencyOverride = new ReadOnlyHashSet<string>(stores);
    }

    /// <summary>
    /// Only stores in the supported set are considered. The method uses the first table entry whose
    /// key matches the store ignoring case, and within that entry the first override whose From
    /// matches currencyCode ignoring case. It returns true only when that override has a non-empty
    /// To.
    /// </summary>
    public static bool TryGetCurrencyOverride(string storeName, string currencyCode, out string newCurrencyCode)
    {
      assertLookup();
      bool found = false;
      newCurrencyCode = null;
      if (storesThatSupportCurrencyOverride.Contains(storeName))
      {
        if (lookup.StoreNameToCurrencyOverrides != null)
        {
          foreach (KeyValuePair<string, List<CurrencyOverride>> pair in lookup.StoreNameToCurrencyOverrides)
          {
            if (string.Equals (pair.Key, storeName, StringComparison.OrdinalIgnoreCase))
            {
              if (pair.Value != null)
              {
                foreach (CurrencyOverride currencyOverride in pair.Value)
                {
                  if (currencyOverride != null && string.Equals(currencyOverride.From, currencyCode, StringComparison.OrdinalIgnoreCase))
                  {
                    if (!string.IsNullOrEmpty(currencyOverride.To))
                    {
                      newCurrencyCode = currencyOverride.To;
                      found = true;
                    }
                    // The search stops at the first matching From even when its To is empty, so
                    // later entries for the same currency are never reached.
                    break;
                  }
                }
              }
              // Only the first store key that matches is examined.
              break;
            }
          }
        }
      }
      return found;
    }
  }
}
