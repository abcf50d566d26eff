/*
 * Reads frames from a blocking stream: a big-endian 32-bit length, then a big-endian request ID
 * and flags word, then the body. The length counts the 8 bytes of ID and flags plus the body, so a
 * frame with a 10-byte body has length 18. End of stream at any point makes Read return null
 * instead of throwing.
 */
using System;
using System.IO;


namespace solnerex.core.wargServer.raw
{
	public sealed class RawReader
	{
		public RawReader(Stream stream)
		{
			if (stream == null) throw new System.ArgumentNullException("stream");
			if (!stream.CanRead) throw new System.NotSupportedException();
			this.stream = stream;
		}

		public RawMessage Read()
		{
			RawMessage ret = null;

			int length;
			if (readInt(out length))
			{
				// The uint cast turns a negative length into a value above int.MaxValue, so
				// negative lengths throw here.
				if ((uint)length > int.MaxValue)
					throw new System.InvalidOperationException("Packets larger than MAXINT not implemented.");

				uint requestID;
				if (readUint(out requestID))
				{
					uint flags;
					if (readUint(out flags))
					{
						// Checked only after ID and flags are read, so a too-small length still
						// consumes those 8 bytes first.
						if (length < 8)
							throw new InvalidDataException("Packet length smaller than header.");

						var bodyLength = length - 8;
						var flagsObj = new RawFlags(flags);
						var body = readBody(bodyLength);
						if (body != null) ret = new RawMessage(requestID, flagsObj, body);
					}
				}
			}

			return ret;
		}

		private byte[] readBody(int count)
		{
			using (var body = new MemoryStream(Math.Min(count, readBuffer.Length)))
			{
				int totalRead = 0;
				while (totalRead < count)
				{
					int localRead = stream.Read(readBuffer, 0, Math.Min(readBuffer.Length, count - totalRead));
					// Returning null rather than a partial body makes Read report end of stream.
					if (localRead == 0) return null;
					body.Write(readBuffer, 0, localRead);
					totalRead += localRead;
				}
				return body.ToArray();
			}
		}

		/// <summary>
		/// Fills buffer with exactly count bytes, staging each chunk in readBuffer; returns false
		/// if the stream ends first, leaving buffer partly overwritten.
		/// </summary>
		private bool blockRead(byte[] buffer, int count)
		{
			int totalRead = 0;
			bool stillReading = true;

			while (totalRead < count  &&  stillReading != false)
			{
				int localRead = stream.Read(readBuffer, 0, Math.Min(readBuffer.Length, count - totalRead));
				if (localRead == 0)
				{
					stillReading = false;
					break;
				}
				else
				{
					Buffer.BlockCopy(readBuffer, 0, buffer, totalRead, localRead);
					totalRead += localRead;
				}
			}

			return stillReading;
		}

		private bool readUint(out uint value)
		{
			bool ret = blockRead(intBuffer, intBuffer.Length);
			if (ret)
			{
				// Reversing turns network byte order into the machine's order before conversion;
				// for example bytes 00 00 00 12 become 18.
				if (BitConverter.IsLittleEndian) Array.Reverse(intBuffer);
				value = BitConverter.ToUInt32(intBuffer, 0);
			}
			else
				value = 0;
			return ret;
		}
		
		private bool readInt(out int value)
		{
			bool ret = blockRead(intBuffer, intBuffer.Length);
			if (ret)
			{
				if (BitConverter.IsLittleEndian) Array.Reverse(intBuffer);
				value = BitConverter.ToInt32(intBuffer, 0);
			}
			else
				value = 0;
			return ret;
		}


		private readonly Stream stream;
		private readonly byte[] intBuffer = new byte[sizeof(int)];
		private readonly byte[] readBuffer = new byte[8192];
	}
}
