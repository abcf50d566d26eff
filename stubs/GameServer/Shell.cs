// The game server stand-in's location service for the shell: a plain loopback HTTP listener that
// answers every request with the X-Geo-Country header the client's country lookup reads
// (GetTALDENOCountryCode, at the LocationURL setting). The country is the one it was started with.
// On the game connection it answers the landing's request for the message of the day: the
// stand-in has none, so the answer carries no message.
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

		/// <summary>Adds the reply to a request for the message of the day; false for any other message.</summary>
		public static bool Answer(string name, List<JsonObject> replies)
		{
			if (name != "GetMessageOfTheDay")
				return false;
			replies.Add(Answers.Envelope("MessageOfTheDay", new JsonObject { ["id"] = string.Empty }));
			return true;
		}
	}
}
