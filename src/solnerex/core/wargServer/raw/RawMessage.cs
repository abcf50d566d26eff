/*
 * Holds one received frame and turns its body into a message object. Deserialize picks protobuf or
 * JSON from the flags, inflating zlib-compressed bodies first; JSON results other than a bundle or
 * a network message event are wrapped in Unparseable so callers can skip them. Parse time is
 * measured and long parses are logged.
 */
using System.IO;
using solnerex.core.protobuf;
using Ionic.Zlib;
using UnityEngine;

namespace solnerex.core.wargServer.raw
{
	public sealed class RawMessage
	{
		private const int SLOW_PARSE_TIME =  1000; // 1 second
		private const int ERROR_PARSE_TIME = 4000; // 4 seconds

		public readonly uint RequestID;
		public readonly RawFlags Flags;
		public readonly byte[] Body;

		public RawMessage(uint requestID, RawFlags flags, byte[] body)
		{
			RequestID = requestID;
			Flags = flags;
			Body = body;
		}

		public bool IsPingPong
		{
			get
			{
				// A frame counts as ping or pong if the flag is set, or, without the flag, if its
				// body is exactly 51 bytes and its UTF-8 text contains "Pong".
				return Flags.PingPong || Body.Length == 51 &&
									System.Text.Encoding.UTF8.GetString(Body).IndexOf("Pong", System.StringComparison.Ordinal) > -1;
			}
		}

		public object Deserialize(WargSocketLogConfiguration logConfiguration, byte[] readBuffer)
		{
			object ret = null;
			var startTime = System.Environment.TickCount;

			if (Flags.Protobuf)
			{
				byte[] protoBuffer;
				// Compressed protobuf bodies are inflated through the caller's buffer;
				// uncompressed ones are parsed as they are.
				if (Flags.Compressed) protoBuffer = decompressToByteArray(Body, readBuffer);
				else protoBuffer = Body;
				ret = ProtobufProcessor.Deserialize(protoBuffer);
			}
			else
			{
				string jsonStr = null;
				if (Body != null)
				{
					if (Flags.Compressed) jsonStr = decompressToString(Body);
					else jsonStr = System.Text.Encoding.UTF8.GetString(Body);
				}
				// A null or empty body, or one that inflates to an empty string, yields null.
				if (!string.IsNullOrEmpty(jsonStr))
				{
					ret = JSON.Deserialize(jsonStr);
					if (!(ret is MessageBundleMessage) &&  !(ret is NetworkMessageEvent))
					{
						Debug.LogErrorFormat("Read Unparseable message: {0}", jsonStr);
						ret = new messages.Unparseable(ret);
					}
				}
			}

			var endTime = System.Environment.TickCount - startTime;
			// Only parses taking at least ERROR_PARSE_TIME (4000 ms) that produce a message are
			// logged; a 2000 ms parse is not.
			if ((endTime >= SLOW_PARSE_TIME) && (ret != null) && (endTime >= ERROR_PARSE_TIME))
			{
				Debug.LogErrorFormat("Deserializing {0} took {1} milliseconds!", ret.GetType().Name, endTime);
			}
			return ret;
		}

		private static byte[] decompressToByteArray(byte[] compressedBytes, byte[] readBuffer)
		{
			byte[] ret;

			using (var compressedStream = new MemoryStream(compressedBytes, false))
				using (var decompresser = new IonicZlibStream(compressedStream, CompressionMode.Decompress))
					using (var decompressedStream = new MemoryStream(1024))
			{
				int dataRead;
					do
				{
					// readBuffer is only scratch space: each chunk is copied into
					// decompressedStream, which grows from 1024 bytes as needed, and the loop ends
					// when the inflater returns 0.
					dataRead = decompresser.Read(readBuffer, 0, readBuffer.Length);
					decompressedStream.Write(readBuffer, 0, dataRead);
				} while (dataRead > 0);

				ret = decompressedStream.ToArray();
			}
			return ret;
		}

		private static string decompressToString(byte[] compressedBytes)
		{
			string ret;

			using (var compressedStream = new MemoryStream(compressedBytes, false))
				using (var decompresser = new IonicZlibStream(compressedStream, CompressionMode.Decompress))
					using (var reader = new StreamReader(decompresser, System.Text.Encoding.UTF8, false, 1024))
			{
				ret = reader.ReadToEnd();
			}
			return ret;
		}
	}
}
