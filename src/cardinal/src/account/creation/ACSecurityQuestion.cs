/*
 * Offers a fixed list of security-question localization keys in a dropdown, showing each one
 * through L.Localize while keeping the key as the value. The form and analytics therefore report
 * the key, not the translated text.
 */
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    /// <summary>
    /// The security question, sent as its localization key and shown localized.
    /// </summary>
    public class ACSecurityQuestion : ACSelectOne<string>, IFormAnalytics
    {
        private static readonly string[] QUESTIONS =
        {
            "SECURITY_QUESTION_1",
            "SECURITY_QUESTION_2",
            "SECURITY_QUESTION_3",
            "SECURITY_QUESTION_4",
            "SECURITY_QUESTION_5",
        };

        /// <summary>
        /// No selected index is passed here, so the initial choice is left to the base class.
        /// </summary>
        public ACSecurityQuestion() : base(QUESTIONS) { }

        protected override Dropdown.OptionData valueToOption(string value)
        {
            return new Dropdown.OptionData(L.Localize(value));
        }

        string IFormAnalytics.Name { get { return "SecurityQuestion"; } }
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
