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

		/// <summary>
		/// The text of ID for the current locale, looked up on each read.
		/// </summary>
		public string DisplayText {
			get { return L.LT(ID); }
		}
	}
}
