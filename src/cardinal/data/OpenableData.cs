using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.wargServer;

namespace cardinal.data
{
	/// <summary>
	/// The date from which a product may be opened, read from its attribute at each check.
	/// </summary>
	public class OpenableData : DataComponent
	{
		private readonly ReadOnlyAttribute<WargTime?> openableOnDate;

		public OpenableData(ReadOnlyAttribute<WargTime?> openableOnDate)
		{
			this.openableOnDate = openableOnDate;
		}

		public bool IsOpenable(WargTime now)
		{
			WargTime? date = openableOnDate.Value;
			return date == null || now >= date.Value;
		}
	}
}
