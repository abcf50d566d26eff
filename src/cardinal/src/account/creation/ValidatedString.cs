/*
 * A form string that validates itself asynchronously. Each SetValue stops any running validation,
 * gets a fresh validator from the subclass and runs it through an InterruptableCommand. State is
 * computed on each read. It is UNINITIALIZED until the first SetValue, because the constructor
 * starts no validation.
 */
using cardinal.src.foyer.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;

namespace cardinal.src.account.creation
{
	public abstract class ValidatedString : FormString, IValidatedData
	{
		private const int ARBITRARY_CHARACTER_LIMIT = 256;
		public const int NO_CHARACTER_LIMIT = 0;
      
		public readonly int CharacterLimit;
		protected abstract StringValidator getValidator(string value);
		private InterruptableCommand interruptable;
		private StringValidator validator;
		
		public enum States {UNINITIALIZED, Validating, Valid, Invalid}
		
		protected ValidatedString(string value = null, int characterLimit = ARBITRARY_CHARACTER_LIMIT) : base(value)
		{
			CharacterLimit = characterLimit;
		}
		
		/// <summary>
		/// Every read that finds a completed validator also calls processValidationResult. Reading
		/// IValidatedData.Valid goes through here as well, so the hook can run many times for one
		/// result.
		/// </summary>
		public States State
		{
			get
			{
				if (validator == null)
				{
					return States.UNINITIALIZED;
				}
            
				if (!validator.Completed)
				{
					return States.Validating;
				}

				States state = validator.Valid ? States.Valid : States.Invalid;
				processValidationResult(validator);
				return state;
			}
		}
		
		protected virtual void processValidationResult(StringValidator validator)
		{
			
		}
		
		public override void SetValue(string value)
		{
			base.SetValue(value);
			StopValidation();
			validator = getValidator(value);
			interruptable = new InterruptableCommand(validator);
			interruptable.Execute();
		}
      
		/// <summary>
		/// After this call, State reports UNINITIALIZED until the next SetValue.
		/// </summary>
		public void StopValidation()
		{
			if (validator != null)
			{
				interruptable.Interrupt();
			}

			validator = null;
			interruptable = null;
		}
		
		bool IValidatedData.Valid
		{
			get { return getValid(); }
		}

		protected virtual bool getValid()
		{
			return State == States.Valid;
		}
	}
}
