// The game server's stand-in: starts the loopback listener. Usage:
//   GameServer <port> [--throttle] [--compress] [--log] [--platform] [--friends] [--location]
// Port 0 picks a free port. The first line on standard output is "listening on 127.0.0.1:<port>".
// --throttle: a session request without a queue ticket of ours gets GatewayThrottled (with a ticket).
// --compress: every answer frame is zlib-compressed. --log: a line per message on standard output.
// --platform: the platform's stand-in too (PlatformEndpoint), two ports above a port given (a free
// one for port 0); the second line is "platform on http://127.0.0.1:<port>/".
// --friends: the friends service's stand-in too (FriendsEndpoint), named in the session options as
// friendsURL; the next line is "friends on http://127.0.0.1:<port>/".
// --location: the location service (Shell) answers on the next port, with the country US.
// It runs until it is stopped.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = -1;
			bool platform = false, location = false;
			var state = new ServerState();
			foreach (var arg in args)
			{
				if (arg == "--throttle") state.Throttle = true;
				else if (arg == "--compress") state.CompressReplies = true;
				else if (arg == "--log") state.Log = true;
				else if (arg == "--platform") platform = true;
				else if (arg == "--location") location = true;
				else if (arg == "--friends") Social.Friends = new FriendsEndpoint(state.Log);
				else if (!int.TryParse(arg, out port) || port < 0 || port > 65535)
				{
					Console.Error.WriteLine("usage: GameServer <port> [--throttle] [--compress] [--log] [--platform] [--friends] [--location]");
					return 2;
				}
			}
			if (port < 0)
			{
				Console.Error.WriteLine("usage: GameServer <port> [--throttle] [--compress] [--log] [--platform] [--friends] [--location]");
				return 2;
			}

			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			if (location) new Shell(((IPEndPoint)listener.LocalEndpoint).Port + 1, "US").Start();
			if (platform)
			{
				var endpoint = new PlatformEndpoint(state, port == 0 ? 0 : port + 2);
				endpoint.Start();
				Console.WriteLine("platform on http://127.0.0.1:" + endpoint.Port + "/");
			}
			if (Social.Friends != null)
			{
				Social.Friends.Start();
				Console.WriteLine("friends on " + Social.Friends.URL);
			}
			Console.Out.Flush();

			while (true)
			{
				var client = listener.AcceptTcpClient();
				var connection = new ClientConnection(client, state);
				var thread = new Thread(connection.Run) { IsBackground = true };
				thread.Start();
			}
		}
	}
}
