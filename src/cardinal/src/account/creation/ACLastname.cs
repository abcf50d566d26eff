/*
 * Stores a last name and checks it with the same pattern as the first name. getValid and the
 * coroutine validator both call IsValid.
 */
using System.Collections;
using System.Text.RegularExpressions;
using cardinal.src.foyer.commands;
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.account.creation
{
    public class ACLastname : ValidatedString, IFormAnalytics {
        
        public ACLastname(string value = null) : base(value, 256) {
            
        }
        
        protected override StringValidator getValidator(string value) {
            return new Validator(value);
        }
        
        protected override bool getValid() {
            return Validator.IsValid(GetValue());
        }
        
        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "LastName"; }}
        object IFormAnalytics.Value { get { return GetValue(); } }
        
        private class Validator : StringValidator {
            
            /// <summary>
            /// The lookaheads fail on a doubled '-' or '.' (for example "Smith..Jones") or on any
            /// listed punctuation character such as '@' or '!'. Letters, digits and single
            /// separators like "Smith-Jones" match.
            /// </summary>
            const string REGEX = @"^(?!.*([-.])\1{1,})(?!.*([!-&[-_{-~`()*-,\/:-@]+))";

            public Validator(string value) : base(value) {
            }
            
            public static bool IsValid(string value) {
                // A null value is checked as the empty string, which matches because the pattern
                // has no required characters.
                return Regex.IsMatch(value ?? string.Empty, REGEX);
            }

            protected override IEnumerator execute() {
                Valid = IsValid(value);
                yield break;
            }
        }
    }
}
