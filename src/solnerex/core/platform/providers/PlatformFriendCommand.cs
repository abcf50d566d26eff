using System;
using System.Collections;
using solnerex.core.commands;
using solnerex.core.platform.websocket;
using solnerex.core.platform.websocket.incoming;

namespace solnerex.core.platform.providers
{
	/// <summary>
	/// A friend command: it ends on the platform's answer, the T that answers, or fails with the
	/// code of the platform's ServerError.
	/// </summary>
	public abstract class PlatformFriendCommand<T> : Command, IFailable where T : TypedMessage
	{
		private ErrorInfo status = ErrorInfo.NONE;

		public ErrorInfo Status() { return status; }

		/// <summary>
		/// Writes the message the platform answers, unless the caller has written it.
		/// </summary>
		protected abstract void write(PlatformProvider provider);

		protected abstract bool answers(T message);

		protected override IEnumerator execute()
		{
			var provider = Finder.FindOrThrow<PlatformProvider>();
			bool answered = false;
			TypedHandler<T> answer = message => answered |= answers(message);
			TypedHandler<ServerError> refusal = error =>
			{
				status = new ErrorInfo { Code = error.Code != 0 ? error.Code : -1, Exception = new Exception(error.Message) };
				answered = true;
			};
			provider.AddHandler(answer);
			provider.AddHandler(refusal);
			write(provider);
			while (!answered)
			{
				yield return null;
			}
			provider.RemoveHandler(answer);
			provider.RemoveHandler(refusal);
		}
	}
}
