using System;
using System.Collections.Generic;
using core.data.JSON;
using JsonFx.Json;

namespace solnerex.core.networking.wargServer.messages.outgoing
{
	/// <summary>
	/// Outgoing message reporting an error the client found to the server; the stack trace of
	/// the reporting call is sent unless the caller turns it off.
	/// </summary>
	[SolnerexJsonMessage(false)]
	public class LogClientError
	{
		[JsonName("title")] public readonly string Title;
		[JsonName("message")] public readonly string Message;
		[JsonName("data")] public readonly Dictionary<string, string> Data;
		[JsonName("stackTrace")] public readonly string StackTrace;

		public LogClientError(string title, string message, Dictionary<string, string> data, bool sendStackTrace = true)
		{
			Title = title;
			Message = message;
			Data = data;
			StackTrace = sendStackTrace ? Environment.StackTrace : null;
		}
	}
}
