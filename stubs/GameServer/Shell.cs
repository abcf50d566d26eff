// The game server stand-in's location service for the shell: a plain loopback HTTP listener that
// answers every request with the X-Geo-Country header the client's country lookup reads
// (GetTALDENOCountryCode, at the LocationURL setting). The country is the one it was started with.
// On the game connection it answers the landing's requests for the message of the day, the
// account's promo codes and its new entitlements: the stand-in has none of them, so each answer
// carries none.
using System.Collections.Generic;
using System.Net;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	public sealed class Shell
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly string country;

		public Shell(int port, string country)
		{
			this.country = country;
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			new Thread(() =>
			{
				while (true)
				{
					var context = listener.GetContext();
					context.Response.AddHeader("X-Geo-Country", country);
					context.Response.Close();
				}
			}) { IsBackground = true }.Start();
		}

		/// <summary>
		/// Adds the reply to a request for the message of the day, the promo codes or the
		/// entitlements; false for any other message.
		/// </summary>
		public static bool Answer(string name, List<JsonObject> replies)
		{
			switch (name)
			{
				case "GetMessageOfTheDay":
					replies.Add(Answers.Envelope("MessageOfTheDay", new JsonObject { ["id"] = string.Empty }));
					return true;
				case "GetPromoCodes":
					replies.Add(Answers.Envelope("PromoCodes", new JsonObject { ["codes"] = new JsonArray() }));
					return true;
				case "GetEntitlements":
					replies.Add(Answers.Envelope("EntitlementsAwarded", new JsonObject { ["products"] = new JsonArray() }));
					return true;
			}
			return false;
		}
	}
}
