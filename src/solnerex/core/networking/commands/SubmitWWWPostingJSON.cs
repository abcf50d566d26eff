using System.Collections;
using System.Text;
using solnerex.core.commands;
using UnityEngine;

namespace solnerex.core.networking.commands
{
	/// <summary>
	/// Posts body as JSON to url and keeps the answer. Success means a 2xx answer.
	/// </summary>
	public class SubmitWWWPostingJSON : Command, IWWWRequestCommand
	{
		private readonly string url;
		private readonly object body;

		public SubmitWWWPostingJSON(string url, object body)
		{
			this.url = url;
			this.body = body;
		}

		public bool Success { get; private set; }

		public int ResponseCode { get; private set; }

		public string ResponseContent { get; private set; }

		protected override IEnumerator execute()
		{
			var headers = new System.Collections.Generic.Dictionary<string, string>();
			headers.Add("Content-Type", "application/json");
			var www = new WWW(url, Encoding.UTF8.GetBytes(JSON.ToJSON(body, false)), headers);
			yield return www;

			// The status line reads "HTTP/1.1 200 OK".
			string status;
			int code;
			if (www.responseHeaders.TryGetValue("STATUS", out status) && status.Split(' ').Length > 1 && int.TryParse(status.Split(' ')[1], out code))
				ResponseCode = code;
			ResponseContent = www.text;
			Success = www.error == null;
		}
	}
}
