/*
 * Bit set carried in each frame header: bit 0 marks a compressed body, bit 1 a protobuf body
 * rather than JSON, and bit 2 a ping or pong. Example: new RawFlags(5) has Compressed and PingPong
 * set. The default value has no flags, and the uint conversion gives the raw header word.
 */
namespace solnerex.core.wargServer.raw
{
	public struct RawFlags : System.IEquatable<RawFlags>
	{
		public RawFlags(uint value)
		{
			n = value;
		}

		public bool Compressed
		{
			get { return isSet(bits.Compressed); }
			set { set(bits.Compressed, value); }
		}

		public bool Protobuf
		{
			get { return isSet(bits.Protobuf); }
			set { set(bits.Protobuf, value); }
		}
		
		public bool PingPong
		{
			get { return isSet(bits.PingPong); }
			set { set(bits.PingPong, value); }
		}


		private enum bits : uint
		{
			CLEAR		= 0,
			Compressed	= 1 << 0,
			Protobuf	= 1 << 1,
			PingPong	= 1 << 2,
		}

		private bool isSet(bits bit)
		{
			return (n & (uint)bit) != 0;
		}

		private void set(bits bit, bool val)
		{
			if (val) set(bit);
			else unset(bit);
		}
		
		private void set(bits bit)
		{
			n |= (uint)bit;
		}
		
		private void unset(bits bit)
		{
			n &= ~(uint)bit;
		}

		public bool Equals(RawFlags other)
		{
			return n == other.n;
		}

		public static explicit operator uint(RawFlags flags)
		{
			return flags.n;
		}


		private uint n;
	}
}
