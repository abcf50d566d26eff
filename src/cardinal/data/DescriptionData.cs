namespace cardinal.data {

	using solnerex.core.attributes;
	using solnerex.core.data.composition;

	/// <summary>
	/// Description of a composition, read from its description attribute and shown in the current
	/// locale.
	/// </summary>
	public class DescriptionData
		: DataComponent, IVersionedModel
	{
		private readonly IAttribute<solnerex.core.localization.LocalizableText> descriptionAttr;

		public DescriptionData (IAttribute<solnerex.core.localization.LocalizableText> descriptionAttr) {
			this.descriptionAttr = descriptionAttr;
		}

		/// <summary>
		/// Null when no description is set.
		/// </summary>
		public string Desctription {
			get { return descriptionAttr.Value == null ? null : L.Localize (descriptionAttr.Value.ID); }
		}

		public ulong Version {
			get { return descriptionAttr.Version; }
		}
	}

}
