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

		/// <summary>
		/// The url with the parameters appended as an escaped query string ("?a=1&amp;b=2"); the url as
		/// it is when there are none.
		/// </summary>
		public static string BuildGetQueryURL(string url, params System.Collections.Generic.KeyValuePair<string, string>[] queryParams)
		{
			if (queryParams == null || queryParams.Length == 0)
			{
				return url;
			}
			var pairs = new string[queryParams.Length];
			for (int i = 0; i < queryParams.Length; i++)
			{
				pairs[i] = System.Uri.EscapeDataString(queryParams[i].Key) + "=" + System.Uri.EscapeDataString(queryParams[i].Value ?? "");
			}
			return url + (url.Contains("?") ? "&" : "?") + string.Join("&", pairs);
		}
	}
}
