using solnerex.core.data.composition;

namespace cardinal.match.data
{
	/// <summary>
	/// Whether the card's player ring is shown for the tutorial. When the presentation ends the
	/// ring drops, and the card is ready for another presentation once the drop has finished
	/// (Idle).
	/// </summary>
	public class PlayerRingTutorialData : VersionedDataComponent
	{
		private bool presenting;
		private bool dropping;

		public bool Presenting
		{
			get { return presenting; }
			set
			{
				if(presenting != value)
				{
					presenting = value;
					dropping   = !value;
					markDirty();
				}
			}
		}

		public bool Ready { get { return !presenting && !dropping; } }

		public void Idle()
		{
			dropping = false;
			markDirty();
		}
	}
}
