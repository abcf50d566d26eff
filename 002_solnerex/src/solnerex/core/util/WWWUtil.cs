using UnityEngine;

namespace solnerex.core.util
{
	public static class WWWUtil
	{
		/// <summary>
		/// The HTTP status from the "STATUS" header line (e.g. "HTTP/1.1 404 Not Found" gives 404), or 0
		/// when there is none.
		/// </summary>
		public static int GetStatusCode(this WWW www)
		{
			string status;
			if (!www.responseHeaders.TryGetValue("STATUS", out status))
			{
				return 0;
			}
			string[] parts = status.Split(' ');
			int code;
			return parts.Length > 1 && int.TryParse(parts[1], out code) ? code : 0;
		}
	}
}
