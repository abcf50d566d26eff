using System;

namespace solnerex.core.networking.wargServer.exceptions
{
	/// <summary>
	/// The gateway port given to the socket was out of range.
	/// </summary>
	public class InvalidPort : Exception
	{
		public InvalidPort(Exception inner) : base("Invalid port.", inner) {}
	}
}
