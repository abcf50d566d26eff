/*
 * A versioned flag for social activity; every set marks the data dirty, even when the value does
 * not change.
 */
using cardinal.src.scenes;
using solnerex.core.data.composition;

namespace cardinal.src.social
{
	public class SocialActiveData : VersionedDataComponent
	{
		bool active;

		public SocialActiveData(bool active)
		{
			this.active = active;
		}
		
		public bool Active
		{
			get { return active; }
			set
			{
				active = value;
				markDirty();
			}
		}
	}

}
