/*
 * A username form field that is valid only when UsernameRegex matches the value, with null checked
 * as empty. Validation finishes in one step, and analytics reports the username text.
 */
using System.Collections;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation
{
    public class ACUsername : ValidatedString, IFormAnalytics {

        public ACUsername(string value = null) : base(value, 20) {
        }

        protected override StringValidator getValidator(string value) {
            return new Validator(value);
        }

        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "Username"; }}
        object IFormAnalytics.Value { get { return GetValue(); } }

        private class Validator : StringValidator {

            public Validator(string value) : base(value) {
            }

            protected override IEnumerator execute() {
                Valid = UsernameRegex.IsMatch(value ?? string.Empty);
                yield break;
            }
        }
    }
}
