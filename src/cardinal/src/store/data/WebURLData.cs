/*
 * Holds a fixed URL and a page-loaded flag. Every set of PageLoaded marks the component dirty,
 * even with an unchanged value.
 */
using solnerex.core.data.composition;

namespace cardinal.src.store.data
{
	public class WebURLData : VersionedDataComponent
	{
		public readonly string URL;

		public WebURLData(string url)
		{
			URL = url;
		}

		private bool pageLoaded;

		public bool PageLoaded
		{
			get { return pageLoaded; }
			set
			{
				pageLoaded = value;
				markDirty();
			}
		}
	}
}
