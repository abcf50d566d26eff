namespace solnerex.core.ui.prompt.prompts
{
	/// <summary>
	/// Before resolution Result holds no answer. A value-type TResult reads as default, not null.
	/// </summary>
	public interface IResolvablePrompt<TResult> : IPrompt
	{
		/// <summary>
		/// Result of this prompt. Null if <see cref="Resolved"/> is false..
		/// </summary>
		TResult Result { get; }

		/// <summary>
		/// Resolve this prompt with a result.
		/// </summary>
		void Resolve(TResult result);
	}
}
