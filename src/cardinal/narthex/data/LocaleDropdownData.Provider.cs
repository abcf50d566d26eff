using System.Collections.Generic;
using cardinal.src.localization;
using static TextLocalization;

namespace cardinal.narthex.data
{
    public partial class LocaleDropdownData
    {
        /// <summary>
        /// Offers the provider's supported locales with its current locale selected.
        /// </summary>
        public LocaleDropdownData(LocaleProvider provider) : this(new List<Locale>(provider.SupportedLocales()), provider.Locale) { }

        private LocaleDropdownData(List<Locale> options, Locale current) : base(options, options.IndexOf(current)) { }
    }
}
