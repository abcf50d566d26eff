/*
 * Log categories marked with [Flags], where each member owns one bit so that categories combine
 * with bitwise OR.
 */
using System;

namespace solnerex.core.wargServer
{
	[Flags]
	public enum LogType
	{
		None					= 0,
		Serialize				= 1 << 0,
		Deserialize				= 1 << 1,
		SocketState				= 1 << 2,
		ReadThreadActivity		= 1 << 3,
		WriteThreadActivity		= 1 << 4,
		SlowParse				= 1 << 5,
		PingPong				= 1 << 6,
		ReadQueue				= 1 << 7,
		WriteQueue				= 1 << 8,
		/// <summary>
		/// For example, Serialize | PingPong gives 1 + 64 = 65, and None contributes no bit.
		/// </summary>
		MessageSize				= 1 << 9
	}
}
