using System;

namespace solnerex.core.networking.wargServer.exceptions
{
	/// <summary>
	/// The gateway hostname given to the socket was not usable.
	/// </summary>
	public class InvalidHostname : Exception
	{
		public InvalidHostname(Exception inner) : base("Invalid hostname.", inner) {}
	}
}
