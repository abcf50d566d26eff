/*
 * Builds the country dropdown's options from the regions of every specific culture the system
 * knows. It keeps their two-letter codes, without duplicates and sorted alphabetically. The
 * dropdown shows each code by its region's display name, while the value it keeps and reports is
 * the code itself.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    /// <summary>
    /// The two-letter country code, chosen from the countries the system knows; the detected
    /// country is selected first.
    /// </summary>
    public class ACCountry : ACSelectOne<string>, IFormAnalytics
    {
        public ACCountry(string countryCode) : this(getCountryCodes(countryCode), countryCode) { }

        /// <summary>
        /// IndexOf gives -1 when countryCode is null or empty, because such a code is never added
        /// to the list.
        /// </summary>
        private ACCountry(List<string> codes, string countryCode) : base(codes, codes.IndexOf(countryCode)) { }

        private static List<string> getCountryCodes(string countryCode)
        {
            // Several cultures share a region (en-US and es-US both give US), hence Distinct; the
            // length filter drops region names that are not two letters, such as numeric region
            // codes.
            var codes = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(culture => new RegionInfo(culture.Name).TwoLetterISORegionName)
                .Where(code => code.Length == 2)
                .Distinct()
                .OrderBy(code => code)
                .ToList();
            // A passed code the system lacks goes to the front so it can still be selected: if the
            // list began AD, AE, it becomes index 0 and AD moves to 1.
            if (!string.IsNullOrEmpty(countryCode) && !codes.Contains(countryCode))
            {
                codes.Insert(0, countryCode);
            }
            return codes;
        }

        protected override Dropdown.OptionData valueToOption(string value)
        {
            return new Dropdown.OptionData(new RegionInfo(value).DisplayName);
        }

        string IFormAnalytics.Name { get { return "CountryCode"; } }
        /// <summary>
        /// Analytics gets the code, for example "US", not the display name.
        /// </summary>
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
