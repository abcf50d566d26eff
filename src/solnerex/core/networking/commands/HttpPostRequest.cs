using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace solnerex.core.networking.commands
{
	/// <summary>
	/// An HttpGetRequest that posts the given JSON text instead; answered and failed the same way.
	/// </summary>
	public class HttpPostRequest : HttpGetRequest
	{
		private readonly string json;

		public HttpPostRequest(string url, string json, Dictionary<string, string> headers = null) : base(url, headers)
		{
			this.json = json;
		}

		protected override HttpRequestMessage createRequest(string url)
		{
			return new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
		}
	}
}
