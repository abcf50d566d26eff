using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using solnerex.core.commands;

namespace solnerex.core.networking.commands
{
	/// <summary>
	/// Fetches url with an HTTP GET (with the given request headers) and keeps the answer's text.
	/// Fails with the HTTP status as its code when the answer is not 2xx, and with ERROR_GENERIC's
	/// code and the exception when no answer came (StatusCode then has no value).
	/// </summary>
	public class HttpGetRequest : Command, IFailable
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly string url;
		private readonly Dictionary<string, string> headers;
		private ErrorInfo status = ErrorInfo.NONE;

		public HttpGetRequest(string url, Dictionary<string, string> headers = null)
		{
			this.url = url;
			this.headers = headers;
		}

		public string Response { get; private set; }

		public int? StatusCode { get; private set; }

		protected override IEnumerator execute()
		{
			Task<HttpResponseMessage> answer;
			Task<string> body = null;
			try
			{
				var request = createRequest(url);
				if (headers != null)
				{
					foreach (var header in headers)
					{
						request.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				answer = client.SendAsync(request);
			}
			catch (Exception e)
			{
				answer = Task.FromException<HttpResponseMessage>(e);
			}

			while (!answer.IsCompleted)
			{
				yield return null;
			}
			if (answer.IsCompletedSuccessfully)
			{
				StatusCode = (int)answer.Result.StatusCode;
				body = answer.Result.Content.ReadAsStringAsync();
				while (!body.IsCompleted)
				{
					yield return null;
				}
			}

			if (!answer.IsCompletedSuccessfully || !body.IsCompletedSuccessfully)
			{
				var failed = answer.IsCompletedSuccessfully ? body : (Task)answer;
				status = new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = failed.Exception != null ? failed.Exception.GetBaseException() : new OperationCanceledException(url) };
			}
			else
			{
				Response = body.Result;
				if (!answer.Result.IsSuccessStatusCode)
				{
					status = new ErrorInfo { Code = StatusCode.Value, Exception = new HttpRequestException(string.Format("{0} {1}: {2}", StatusCode.Value, answer.Result.ReasonPhrase, url)) };
				}
			}
		}

		protected virtual HttpRequestMessage createRequest(string url)
		{
			return new HttpRequestMessage(HttpMethod.Get, url);
		}

		public ErrorInfo Status()
		{
			return status;
		}

		bool IFailable.Completed { get { return this.Completed; } }
	}
}
