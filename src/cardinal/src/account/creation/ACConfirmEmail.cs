/*
 * Holds the email confirmation entry and hands the ACEmail to the base with a case-insensitive
 * ordinal comparer, so case alone cannot cause a mismatch; analytics gets the typed text.
 */
using solnerex.core.data.composition;
using UnityEngine;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation {
    public class ACConfirmEmail : ConfirmValidatedString, IFormAnalytics {

        public ACConfirmEmail(ACEmail other, string value = null) : base(other, System.StringComparer.OrdinalIgnoreCase, value) {
            
        }
        
        // IFormAnalytics interface
        string IFormAnalytics.Name { get { return "EmailConfirmation"; }}
        object IFormAnalytics.Value { get { return GetValue(); } }
    }
}
