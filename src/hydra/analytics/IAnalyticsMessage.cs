/*
 * Base for analytics messages: builds the signed request URL and the JSON body once per instance
 * from the subclass's key-value pairs, error flag and action id, then caches both.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace hydra.analytics
{
	abstract class IAnalyticsMessage
	{
		public string url(AnalyticsManager mgr)
		{
			if (_url == null)
			{
				var action = "";

				if (IsError)
				{
					action = "collect_errordata?";
				}
				else
				{
					action = "collect_logdata?";
				}

				// The signature is the base64 HMAC-SHA1 of the body, keyed with the manager's salt
				// and appended right after the action path.
				var bodyBytes = body(mgr);
				var hmac = new HMACSHA1(mgr.SignatureSalt);
				var hash = hmac.ComputeHash(bodyBytes);
				var signature = Convert.ToBase64String(hash);
				_url = mgr.Hostname + action + signature;
			}

			return _url;
		}

		public byte[] body(AnalyticsManager mgr)
		{
			if (_body == null)
			{
				var tmp = new Dictionary<string, string>(KeyValuePairs);
				// Add throws if a subclass already supplies a Session or ActionId key.
				tmp.Add("Session", mgr.SessionID);
				tmp.Add("ActionId", ActionId.ToString());


				var productId = mgr.ProductId;
				var json = string.Format("{{\"product_id\": {0}", productId);

				var collection = tmp.Select(kvp => string.Format("\"{0}\":\"{1}\"", kvp.Key, kvp.Value));

				string str = "";
				if (tmp.Count() > 0)
				{
					str = json + ", \"logData\": {" + string.Join(",", collection.ToArray()) + "}}";
				}
				else
				{
					str = json + "}";
				}
				// Two bytes per char, as in SignatureSalt; with product 7 and no subclass keys the
				// text is {"product_id": 7, "logData": {"Session":"…","ActionId":"3"}}.
				var result = new byte[str.Length * sizeof(char)];
				System.Buffer.BlockCopy(str.ToCharArray(), 0, result, 0, result.Length);


				_body = result;
			}
			return _body;
		}

		public abstract System.Collections.Generic.IDictionary<string, string> KeyValuePairs { get; }
		public abstract bool IsError{get;}
		public abstract int ActionId{get;}

		private string _url;
		private byte[] _body;
	}
}
