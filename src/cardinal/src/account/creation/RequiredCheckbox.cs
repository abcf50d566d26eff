/*
 * A checkbox counts as valid exactly when it is ticked.
 */
using solnerex.core.data.composition;

namespace cardinal.src.account.creation
{
	public abstract class RequiredCheckbox : FormCheckbox, IValidatedData
	{
		protected RequiredCheckbox(bool value = false) : base(value) {}
		
		bool IValidatedData.Valid
		{
			get { return GetValue(); }
		}
	}
}
