using System;
using System.Collections;
using cardinal.account.regex;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation
{
    public class ACPassword : ValidatedString, IFormAnalytics {

        private readonly ACUsername username;

        /// <summary>
        /// The password is checked against the username, which it may not contain.
        /// </summary>
        public ACPassword(ACUsername username, string value = null) : base(value, 64) {
            this.username = username;
        }

        protected override StringValidator getValidator(string value) {
            return new Validator(value, username.GetValue());
        }

        /// <summary>
        /// Validates the current value again, for example after the username has changed.
        /// </summary>
        public void Revalidate() {
            SetValue(GetValue());
        }

        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "Password"; }}
        /// <summary>
        /// Reports only whether the password is valid, never the password text itself.
        /// </summary>
        object IFormAnalytics.Value { get { return ((IValidatedData)this).Valid; } }

        private class Validator : StringValidator {

            private readonly string username;

            public Validator(string value, string username) : base(value) {
                this.username = username;
            }

            protected override IEnumerator execute() {
                string password = value ?? string.Empty;
                Valid = PasswordRegex.IsMatch(password)
                    && (string.IsNullOrEmpty(username) || password.IndexOf(username, StringComparison.OrdinalIgnoreCase) < 0);
                yield break;
            }
        }
    }
}
