/*
 * Writes frames in the format RawReader reads: a 12-byte big-endian header of length, request ID
 * and flags, followed by the body. Messages are serialized as UTF-8 JSON, and each frame takes the
 * next request ID from a counter starting at 0.
 */
using System;
using System.IO;
using solnerex.core.protobuf;

namespace solnerex.core.wargServer.raw
{
	public sealed class RawWriter
	{
		public RawWriter(Stream stream)
		{
			if (stream == null) throw new System.ArgumentNullException("stream");
			if (!stream.CanWrite) throw new System.NotSupportedException();
			this.stream = stream;
			messageHeader = new byte[12];
		}

		public byte[] GetMessageBytes(object message, WargSocketLogConfiguration logConfiguration)
		{
			var jsonString = JSON.ToJSON(message, false);
			return System.Text.Encoding.UTF8.GetBytes(jsonString);
		}

		public void Write(object message, WargSocketLogConfiguration logConfiguration, RawFlags flags)
		{
			Write(GetMessageBytes(message, logConfiguration), flags);
		}

		public void Write(byte[] bytes, RawFlags flags)
		{
			// The length excludes its own 4 bytes; a 100-byte body gives 108, written as 00 00 00
			// 6C.
			toBytes(bytes.Length + 8, messageHeader, 0);
			toBytes(requestID++, messageHeader, 4);
			toBytes((uint)flags, messageHeader, 8);
			stream.Write(messageHeader, 0, messageHeader.Length);
			stream.Write(bytes, 0, bytes.Length);
		}


		private static void toBytes(int value, byte[] buffer, int offset)
		{
			// The lowest byte goes last, giving big-endian order.
			buffer[offset + 3] = (byte)value;
			value = value >> 8;
			buffer[offset + 2] = (byte)value;
			value = value >> 8;
			buffer[offset + 1] = (byte)value;
			value = value >> 8;
			buffer[offset + 0] = (byte)value;
		}

		private static void toBytes(uint value, byte[] buffer, int offset)
		{
			buffer[offset + 3] = (byte)value;
			value = value >> 8;
			buffer[offset + 2] = (byte)value;
			value = value >> 8;
			buffer[offset + 1] = (byte)value;
			value = value >> 8;
			buffer[offset + 0] = (byte)value;
		}
		private readonly Stream stream;
		private readonly byte[] messageHeader;
		private uint requestID;
	}
}
