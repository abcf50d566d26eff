using System;
using System.Collections.Generic;
using System.IO;

namespace solnerex.core.protobuf
{
	/// <summary>
	/// Reads protobuf data. No message schema ships with the program, so a message is read as its
	/// fields by field number, each with the values in the order they came: varints as ulong,
	/// fixed 64 and 32 bit values as ulong and uint, length-delimited values as byte arrays.
	/// </summary>
	public static class ProtobufProcessor
	{
		public static Dictionary<int, List<object>> Deserialize(byte[] data)
		{
			var fields = new Dictionary<int, List<object>>();
			var reader = new BinaryReader(new MemoryStream(data));
			while (reader.BaseStream.Position < reader.BaseStream.Length)
			{
				ulong key = readVarint(reader);
				int field = (int)(key >> 3);
				object value;
				switch ((int)(key & 7))
				{
					case 0: value = readVarint(reader); break;
					case 1: value = reader.ReadUInt64(); break;
					case 2: value = reader.ReadBytes((int)readVarint(reader)); break;
					case 5: value = reader.ReadUInt32(); break;
					default: throw new InvalidDataException(string.Format("Unsupported protobuf wire type {0}", key & 7));
				}
				List<object> values;
				if (!fields.TryGetValue(field, out values))
				{
					values = new List<object>();
					fields.Add(field, values);
				}
				values.Add(value);
			}
			return fields;
		}

		private static ulong readVarint(BinaryReader reader)
		{
			ulong value = 0;
			for (int shift = 0; ; shift += 7)
			{
				byte b = reader.ReadByte();
				value |= (ulong)(b & 0x7f) << shift;
				if ((b & 0x80) == 0)
					return value;
			}
		}
	}
}
