using System;
using UnityEngine;
using solnerex.core.platform.authentication;
using solnerex.core.platform.json;

namespace solnerex.core.platform.util
{
	public static class PlatformUtil
	{
		/// <summary>
		/// The argument that hands a token (PlatformProvider.TokenString) to this process.
		/// </summary>
		private const string TOKEN_ARGUMENT = "-platformToken";

		/// <summary>
		/// The token given after -platformToken on the command line, or null.
		/// </summary>
		public static PlatformToken GetPlatformTokenFromCommandLine()
		{
			string[] args = Environment.GetCommandLineArgs();
			int index = Array.IndexOf(args, TOKEN_ARGUMENT);
			if (index < 0 || index + 1 >= args.Length) return null;
			try {
				return JsonHelper.Deserialize<PlatformToken>(args[index + 1]);
			} catch (Exception e) {
				Debug.LogWarningFormat("Ignoring the platform token of the command line: {0}", e.Message);
				return null;
			}
		}

		/// <summary>
		/// Reads the status line ("HTTP/1.1 200 OK") of a finished request.
		/// </summary>
		public static ApiStatus GetApiStatus(WWW www)
		{
			string status;
			int code;
			if (www.responseHeaders == null || !www.responseHeaders.TryGetValue("STATUS", out status)) return ApiStatus.UnknownError;
			string[] parts = status.Split(' ');
			if (parts.Length < 2 || !int.TryParse(parts[1], out code)) return ApiStatus.UnknownError;
			if (code >= 200 && code < 300) return ApiStatus.Success;
			if (code >= 400 && code < 500) return ApiStatus.ClientError;
			if (code >= 500 && code < 600) return ApiStatus.ServerError;
			return ApiStatus.UnknownError;
		}
	}
}
