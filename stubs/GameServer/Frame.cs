// The game server's stand-in: one frame of the client's protocol (see the client's
// wargServer/raw/RawReader, RawWriter, RawFlags). A 12-byte big-endian header: length (body
// length + 8), request id, flags (1 zlib-compressed, 2 protobuf, 4 ping/pong); then the body.
using System;
using System.IO;
using System.IO.Compression;

namespace GameServer
{
	public sealed class Frame
	{
		public const uint Compressed = 1;
		public const uint Protobuf = 2;
		public const uint PingPong = 4;

		public uint RequestID;
		public uint Flags;
		public byte[] Body;

		public bool Has(uint flag)
		{
			return (Flags & flag) != 0;
		}

		/// <summary>
		/// The body as text, inflated when the frame says it is compressed.
		/// </summary>
		public byte[] PlainBody()
		{
			return Has(Compressed) ? Inflate(Body) : Body;
		}

		/// <summary>
		/// Reads one frame, or returns null when the peer has closed the connection.
		/// </summary>
		public static Frame Read(Stream stream)
		{
			var header = new byte[12];
			if (!readFully(stream, header)) return null;
			int length = (int)toUint(header, 0);
			if (length < 8) throw new InvalidDataException("Frame length smaller than header.");
			var frame = new Frame { RequestID = toUint(header, 4), Flags = toUint(header, 8), Body = new byte[length - 8] };
			if (!readFully(stream, frame.Body)) return null;
			return frame;
		}

		public static void Write(Stream stream, uint requestID, uint flags, byte[] body)
		{
			var bytes = new byte[12 + body.Length];
			fromUint((uint)(body.Length + 8), bytes, 0);
			fromUint(requestID, bytes, 4);
			fromUint(flags, bytes, 8);
			Buffer.BlockCopy(body, 0, bytes, 12, body.Length);
			stream.Write(bytes, 0, bytes.Length);
			stream.Flush();
		}

		public static byte[] Deflate(byte[] plain)
		{
			using (var output = new MemoryStream())
			{
				using (var zlib = new ZLibStream(output, CompressionLevel.Fastest, true))
				{
					zlib.Write(plain, 0, plain.Length);
				}
				return output.ToArray();
			}
		}

		public static byte[] Inflate(byte[] compressed)
		{
			using (var input = new MemoryStream(compressed))
			using (var zlib = new ZLibStream(input, CompressionMode.Decompress))
			using (var output = new MemoryStream())
			{
				zlib.CopyTo(output);
				return output.ToArray();
			}
		}

		private static bool readFully(Stream stream, byte[] buffer)
		{
			int read = 0;
			while (read < buffer.Length)
			{
				int n = stream.Read(buffer, read, buffer.Length - read);
				if (n == 0) return false;
				read += n;
			}
			return true;
		}

		private static uint toUint(byte[] b, int offset)
		{
			return ((uint)b[offset] << 24) | ((uint)b[offset + 1] << 16) | ((uint)b[offset + 2] << 8) | b[offset + 3];
		}

		private static void fromUint(uint value, byte[] b, int offset)
		{
			b[offset] = (byte)(value >> 24);
			b[offset + 1] = (byte)(value >> 16);
			b[offset + 2] = (byte)(value >> 8);
			b[offset + 3] = (byte)value;
		}
	}
}
