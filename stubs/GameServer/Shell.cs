// The game server stand-in's location service for the shell: a plain loopback HTTP listener that
// answers every request with the X-Geo-Country header the client's country lookup reads
// (GetTALDENOCountryCode, at the LocationURL setting). The country is the one it was started with.
using System.Net;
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
	}
}
