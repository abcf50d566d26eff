using solnerex.core.account.messages;

namespace solnerex.core.wargServer.authentication
{
	/// <summary>
	/// The server's answer to an authentication request: exactly one of Success, Failure (the
	/// credentials were refused) and Error (the server could not authenticate) is set.
	/// </summary>
	public sealed class AuthenticationResult
	{
		public AuthenticationResult(AuthenticationSuccessful success)
		{
			Success = success;
		}

		public AuthenticationResult(AuthenticationFailed failure)
		{
			Failure = failure;
		}

		public AuthenticationResult(AuthenticationError error)
		{
			Error = error;
		}

		public readonly AuthenticationSuccessful Success;
		public readonly AuthenticationFailed Failure;
		public readonly AuthenticationError Error;

		public bool Succeeded { get { return Success != null; } }

		/// <summary>
		/// The result a reply message stands for; any other message throws.
		/// </summary>
		public static AuthenticationResult FromMessage(object message)
		{
			if (message is AuthenticationSuccessful) return new AuthenticationResult((AuthenticationSuccessful)message);
			if (message is AuthenticationFailed) return new AuthenticationResult((AuthenticationFailed)message);
			if (message is AuthenticationError) return new AuthenticationResult((AuthenticationError)message);
			throw new System.InvalidOperationException("Unexpected authentication reply: " + (message == null ? "null" : message.GetType().Name));
		}
	}
}
