namespace solnerex.core.localization {
	/// <summary>
	/// A text given by its localization key, resolved for the current locale when shown.
	/// </summary>
	public class LocalizableText {
		public string ID;

		public LocalizableText() { }

		public LocalizableText(string id) {
			ID = id;
		}
	}
}
