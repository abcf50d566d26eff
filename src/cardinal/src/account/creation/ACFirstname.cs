/*
 * Stores a first name and checks it with a regex. Synchronous validity and the coroutine validator
 * share the same IsValid, so both always agree.
 */
using System.Collections;
using System.Text.RegularExpressions;
using cardinal.src.foyer.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.account.creation
{
    public class ACFirstname : ValidatedString, IFormAnalytics {
        
        public ACFirstname(string value = null) : base(value, 256) {
            
        }

        protected override StringValidator getValidator(string value) {
            return new Validator(value);
        }
        
        protected override bool getValid() {
            return Validator.IsValid(GetValue());
        }
        
        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "FirstName"; }}
        object IFormAnalytics.Value { get { return GetValue(); } }
        
        private class Validator : StringValidator {
            
            /// <summary>
            /// Both lookaheads reject: the same '-' or '.' twice in a row, and any character in the
            /// listed punctuation ranges. "Anne-Marie" passes, "Jean--Luc" and "a@b" fail, and "-."
            /// passes because the repeat must be the same character.
            /// </summary>
            const string REGEX = @"^(?!.*([-.])\1{1,})(?!.*([!-&[-_{-~`()*-,\/:-@]+))";

            public Validator(string value) : base(value) {
            }
            
            public static bool IsValid(string value) {
                // Null is treated as empty, and the pattern is only lookaheads, so empty or null
                // counts as valid.
                return Regex.IsMatch(value ?? string.Empty, REGEX);
            }

            protected override IEnumerator execute() {
                Valid = IsValid(value);
                yield break;
            }
        }
    }
}
