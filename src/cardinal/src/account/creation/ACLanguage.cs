using System.Globalization;
using cardinal.account;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    /// <summary>
    /// The account's language, one of the language codes the account service supports; the one of
    /// the current locale is selected first.
    /// </summary>
    public class ACLanguage : ACSelectOne<string>, IFormAnalytics
    {
        public ACLanguage(TextLocalization.Locale locale)
            : base(TALDENOLocaleUtil.SupportedLanguageCodes, TALDENOLocaleUtil.SupportedLanguageCodes.IndexOf(TALDENOLocaleUtil.LocaleToTALDENOLanguage(locale))) { }

        protected override Dropdown.OptionData valueToOption(string value)
        {
            return new Dropdown.OptionData(new CultureInfo(value).NativeName);
        }

        string IFormAnalytics.Name { get { return "Language"; } }
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
