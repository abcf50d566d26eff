
/*
 * Hands out the messages of one bundle in order, one per Read call; entries that are not network
 * message events come back wrapped in Unparseable. Null or empty bundles are rejected at
 * construction, so a new reader always has at least one message.
 */
namespace solnerex.core.wargServer.serialized
{
	public class MessageBundleReader
	{
		private readonly MessageBundleMessage bundle;
		
		public MessageBundleReader(MessageBundleMessage bundle)
		{
			if (bundle == null) throw new System.ArgumentNullException();
			if (bundle.messages == null  ||  bundle.messages.Length < 1) throw new System.ArgumentException("Bundle contains no messages.");
			this.bundle = bundle;
			Index = 0;
		}

		public int Index { get; protected set; }
		public int Remaining { get { return bundle.messages.Length - Index; }}
		public int Length { get { return bundle.messages.Length; } }

		public NetworkMessageEvent Read()
		{
			// Reading past the end throws, so callers check Remaining first.
			if (Remaining <= 0) throw new System.IndexOutOfRangeException();

			var ret = bundle.messages[Index] as NetworkMessageEvent;
			if (ret == null)
			{
				ret = new messages.Unparseable(bundle.messages[Index]);
			}
			Index++;
			return ret;
		}
	}
}
