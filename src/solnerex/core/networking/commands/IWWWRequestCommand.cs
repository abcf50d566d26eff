namespace solnerex.core.networking.commands
{
	/// <summary>
	/// The outcome of a web request, read once its command has completed.
	/// </summary>
	public interface IWWWRequestCommand
	{
		bool Success { get; }

		/// <summary>
		/// The HTTP status code, 0 when no answer came.
		/// </summary>
		int ResponseCode { get; }

		string ResponseContent { get; }
	}
}
