/*
 * A form field for the security answer, checked against SecurityAnswerRegex by a validator that
 * finishes in a single step. Analytics sees only whether the answer is valid, never its text.
 */
using System.Collections;
using cardinal.account.regex;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation
{
    public class ACSecurityAnswer : ValidatedString, IFormAnalytics {

        public ACSecurityAnswer(string value = null) : base(value, 200) {
        }

        protected override StringValidator getValidator(string value) {
            return new Validator(value);
        }

        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "SecurityQuestionAnswer"; }}
        /// <summary>
        /// Reports only whether an answer was given, never the answer itself.
        /// </summary>
        object IFormAnalytics.Value { get { return ((IValidatedData)this).Valid; } }

        private class Validator : StringValidator {

            public Validator(string value) : base(value) {
            }

            protected override IEnumerator execute() {
                // Null is checked as an empty string so IsMatch always gets a string; whether an
                // empty answer passes depends on the regex.
                Valid = SecurityAnswerRegex.IsMatch(value ?? string.Empty);
                yield break;
            }
        }
    }
}
