/*
 * An email form field whose validation also records why an address was refused. Each new validator
 * resets InvalidReason to NONE. The validator sets its own Reason while it runs, and
 * processValidationResult copies that Reason back. The field's reason therefore shows a refusal
 * only after a validation has finished.
 */
using System.Collections;
using cardinal.account.regex;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation
{
    public class ACEmail : ValidatedString, IFormAnalytics {

        /// <summary>
        /// Why the last finished validation refused the address; NONE while it is valid or not yet
        /// judged. The names match the children of the invalid-reason display.
        /// </summary>
        public enum InvalidReasons { NONE, EMPTY, MALFORMED }

        public InvalidReasons InvalidReason { get; private set; }

        public ACEmail(string value = null) : base(value) {
        }

        protected override StringValidator getValidator(string value) {
            // The reset keeps a refusal from an earlier value from showing while the new value is
            // still being checked.
            InvalidReason = InvalidReasons.NONE;
            return new Validator(value);
        }

        protected override void processValidationResult(StringValidator validator) {
            // The cast relies on the validator being one that getValidator made, and in this class
            // it only makes Validator instances.
            InvalidReason = ((Validator)validator).Reason;
        }

        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "Email"; }}
        /// <summary>
        /// Unlike the password and security answer fields, analytics gets the address text itself.
        /// </summary>
        object IFormAnalytics.Value { get { return GetValue(); } }

        private class Validator : StringValidator {

            public InvalidReasons Reason { get; private set; }

            public Validator(string value) : base(value) {
            }

            protected override IEnumerator execute() {
                // Null and empty both count as EMPTY; they are checked first, so EmailRegex is
                // never given null.
                if(string.IsNullOrEmpty(value)) {
                    Reason = InvalidReasons.EMPTY;
                } else if(!EmailRegex.IsMatch(value)) {
                    Reason = InvalidReasons.MALFORMED;
                } else {
                    Reason = InvalidReasons.NONE;
                }
                // Valid is true only when no reason was found, so it always agrees with Reason.
                Valid = InvalidReasons.NONE == Reason;
                yield break;
            }
        }
    }
}
