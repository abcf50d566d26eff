/*
 * Resolves the currency code and number format used to show prices for a country. The second
 * constructor walks a chain: the country to its ISO currency, the ISO currency to its graphic
 * symbol, and then a culture formatter whose symbol matches. At each failure it falls back to the
 * caller's currency and culture and records which step failed. Afterwards a store-specific
 * override may swap the ISO code and the symbol.
 */
using System.Globalization;
using UnityEngine;

namespace cardinal.src.commerce.commands
{
  public class CurrencyInfo
  {
    /// <summary>
    /// Records which step forced a fallback, and is NONE when the country's own data was used. The
    /// first constructor leaves it at NONE, the enum's default value.
    /// </summary>
    public enum FallbackReasons
    {
      NONE,
      Country,
      GraphicSymbol,
      Formatter
    }

    public readonly NumberFormatInfo NumberFormat;
    public readonly string ISOCurrencySymbol;
    public readonly FallbackReasons FallbackReason;

    public CurrencyInfo (NumberFormatInfo numberFormat, string isoSymbol)
    {
      NumberFormat = numberFormat;
      ISOCurrencySymbol = isoSymbol;
    }

    public CurrencyInfo (string countryCode, System.Globalization.CultureInfo language, string fallbackCurrency,
      System.Globalization.CultureInfo fallbackFormatter, string storeName)
    {
      string graphicCurrencySymbol;
      if (!RegionInfoUtil.TryGetISOCurrency(countryCode, out ISOCurrencySymbol))
      {
        Debug.LogWarningFormat("Could not find currency for countryCode {0}, falling back to {1}/{2}", countryCode,
          fallbackCurrency, fallbackFormatter.Name);
        ISOCurrencySymbol = fallbackCurrency;
        NumberFormat = fallbackFormatter.NumberFormat;
        FallbackReason = FallbackReasons.Country;
      }
      else if (!RegionInfoUtil.TryCurrencyISOToSymbol(ISOCurrencySymbol, out graphicCurrencySymbol))
      {
        Debug.LogWarningFormat("Could not find graphic symbol for ISOCurrencySybol {0}, falling back to {1}/{2}",
          ISOCurrencySymbol, fallbackCurrency, fallbackFormatter.Name);
        ISOCurrencySymbol = fallbackCurrency;
        NumberFormat = fallbackFormatter.NumberFormat;
        FallbackReason = FallbackReasons.GraphicSymbol;
      }
      else
      {
        // default culture can result in a NumberFormat for a locale in the user's language
        if (!RegionInfoUtil.TryGetCurrencyFormatter(countryCode, language, out NumberFormat)
            || NumberFormat.CurrencySymbol != graphicCurrencySymbol)
        {
          Debug.LogWarningFormat("Could not find valid CultureInfo for {0}, falling back to {1}/{2}/{3}", countryCode,
            ISOCurrencySymbol, graphicCurrencySymbol, fallbackFormatter.Name);
          this.NumberFormat = (NumberFormatInfo)fallbackFormatter.NumberFormat.Clone();
          this.NumberFormat.CurrencySymbol = graphicCurrencySymbol;
          FallbackReason = FallbackReasons.Formatter;
        }
        else
        {
          FallbackReason = FallbackReasons.NONE;
        }
      }

      string overrideISO;
      // This check runs after any fallback, so the override is keyed on whichever ISO code was
      // settled on, including fallbackCurrency.
      if (RegionInfoUtil.TryGetCurrencyOverride(storeName, ISOCurrencySymbol, out overrideISO))
      {
        string newGraphicSymbol;
        if (RegionInfoUtil.TryCurrencyISOToSymbol(overrideISO, out newGraphicSymbol))
        {
          this.ISOCurrencySymbol = overrideISO;
          // The format is cloned before its symbol is set, because it may be an object shared with
          // a culture or the lookup table.
          this.NumberFormat = (NumberFormatInfo)this.NumberFormat.Clone();
          this.NumberFormat.CurrencySymbol = newGraphicSymbol;
        }
        else
        {
          Debug.LogWarningFormat("Steam overriding to ISOCurrencySybol {0} but could not find graphic symbol, falling back to {1}/{2}", overrideISO,
            fallbackCurrency, fallbackFormatter.Name);
          // When the override's symbol is missing, the override is dropped and both currency and
          // format revert to the fallback. Any earlier reason is replaced with GraphicSymbol.
          ISOCurrencySymbol = fallbackCurrency;
          NumberFormat = fallbackFormatter.NumberFormat;
          FallbackReason = FallbackReasons.GraphicSymbol;
        }
      }
    }
  }
}
