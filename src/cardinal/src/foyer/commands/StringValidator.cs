using solnerex.core.commands;

namespace cardinal.src.foyer.commands
{
	/// <summary>
	/// Base for validators that run as commands. Subclasses set Valid.
	/// </summary>
	public abstract class StringValidator : Command
	{
		/// <summary>
		/// The base string of this validator that we're going to validate against.
		/// </summary>
		protected readonly string value;

		/// <summary>
		/// True if the other string is valid, according to this validator.
		/// </summary>
		public bool Valid
		{
			get;
			protected set;
		}

		protected StringValidator(string value)
		{
			this.value = value;
		}
	}
}
