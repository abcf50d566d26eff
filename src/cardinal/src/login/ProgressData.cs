/*
 * Data component that forwards progress queries to the IHasProgress it wraps.
 */
using solnerex.core.data;
using solnerex.core.data.composition;

namespace cardinal.src.login
{
	public class ProgressData : DataComponent, IHasProgress
	{
		private readonly IHasProgress progress;

		public ProgressData(IHasProgress progress)
		{
			this.progress = progress;
		}

		public float GetPercent()
		{
			return progress.GetPercent();
		}
	}
}
