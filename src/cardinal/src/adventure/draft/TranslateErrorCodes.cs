using System;
using solnerex.core;
using solnerex.core.draft.messages.incoming;

namespace cardinal.src.adventure.draft
{
	/// <summary>
	/// Turns the server's draft errors into command statuses. The tree holds no draft error
	/// codes, so every draft error is the generic failure, carrying the server's error key.
	/// </summary>
	public static class TranslateErrorCodes
	{
		public static ErrorInfo GET_DRAFT_ERROR(DraftError error)
		{
			return new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = new Exception(error.Error) };
		}
	}
}
