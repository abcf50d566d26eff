using System.IO;
using Ionic.Zlib;

namespace solnerex.core.wargServer.raw
{
	/// <summary>
	/// A zlib (RFC 1950) stream over DotNetZip's Ionic.Zlib, as the server's compressed frames use.
	/// </summary>
	public sealed class IonicZlibStream : ZlibStream
	{
		public IonicZlibStream(Stream stream, CompressionMode mode) : base(stream, mode) {}
	}
}
