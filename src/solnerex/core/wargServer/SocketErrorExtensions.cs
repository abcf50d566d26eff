/*
 * Classifies socket error codes: six codes that come from losing or failing to reach the network
 * count as connection related, and any other code does not.
 */
using System.Net.Sockets;


namespace solnerex.core.wargServer
{
	public static class SocketErrorExtensions
	{
		public static bool IsNetworkConnectionRelated(this SocketError error)
		{
			// WargSocket uses a true result to skip logging these failures.
			var ret = false;

			switch (error)
			{
				case SocketError.TimedOut:
				case SocketError.ConnectionRefused:
				case SocketError.HostDown:
				case SocketError.HostUnreachable:
					ret = true;
					break;
			}

			switch (error)
			{
				case SocketError.NetworkDown:
				case SocketError.HostNotFound:
					ret = true;
					break;
			}

			return ret;
		}
	}
}
