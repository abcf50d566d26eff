/*
 * A confirmation field, such as a repeated entry, that is valid only when its text equals another
 * ValidatedString's value. Equality uses the given comparer, or ordinal, case-sensitive comparison
 * by default. The character limit is copied from the other field, so the other field must be
 * non-null. Revalidate re-runs the check on the current text and needs calling after the other
 * field changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.foyer.commands;

namespace cardinal.src.account.creation
{
	public abstract class ConfirmValidatedString : ValidatedString
	{
		protected readonly ValidatedString other;
		protected readonly IEqualityComparer<string> stringComparer;
		
		protected ConfirmValidatedString(ValidatedString other, IEqualityComparer<string> stringComparer = null, string value = null) : base(value, other.CharacterLimit)
		{
			this.other = other;
			this.stringComparer = stringComparer ?? StringComparer.Ordinal;
		}
		
		protected override StringValidator getValidator(string value)
		{
			return new Validator(other, value, stringComparer);
		}
		
		public void Revalidate()
		{
			SetValue(GetValue());
		}
		
		protected class Validator : StringValidator
		{
			private readonly ValidatedString other;
			private readonly IEqualityComparer<string> stringComparer;
			
			public Validator(ValidatedString other, string value, IEqualityComparer<string> stringComparer) : base(value)
			{
				this.other = other;
				this.stringComparer = stringComparer;
			}
         
			protected override IEnumerator execute()
			{
				// While the other field is in any state but Valid, including Invalid or
				// uninitialised, this yields every step, so this confirmation stays in Validating.
				while (other.State != States.Valid)
				{
					yield return null;
				}
            
				Valid = other.State == States.Valid && stringComparer.Equals(other.GetValue(), value);
			}
		}
	}
}
