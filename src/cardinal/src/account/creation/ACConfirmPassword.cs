/*
 * Holds the password confirmation entry, compared against the given ACPassword with the base's
 * default comparison because the comparer passed is null.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace cardinal.src.account.creation
{
    public class ACConfirmPassword : ConfirmValidatedString, IFormAnalytics {

        public ACConfirmPassword(ACPassword other, string value = null) : base(other, null, value) {
        }

        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "PasswordConfirmation";}}
        /// <summary>
        /// Analytics gets only whether the confirmation is valid, never the password text.
        /// </summary>
        object IFormAnalytics.Value { get { return ((IValidatedData)this).Valid; } }
    }
}
