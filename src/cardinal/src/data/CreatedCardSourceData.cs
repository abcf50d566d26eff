using solnerex.core.attributes;
using solnerex.core.data.composition;
using solnerex.core.localization;

namespace cardinal.src.data
{
	/// <summary>
	/// What created a card, from its created card source attribute; cards with no value have no source.
	/// </summary>
	public class CreatedCardSourceData : DataComponent
	{
		private readonly IAttribute<LocalizableText> source;

		public CreatedCardSourceData(IAttribute<LocalizableText> source)
		{
			this.source = source;
		}

		public bool HasSource
		{
			get { return source.Value != null; }
		}

		public string LocalizedSource
		{
			get { return source.Value.DisplayText; }
		}
	}
}
