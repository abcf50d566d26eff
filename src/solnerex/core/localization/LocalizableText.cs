using core.data.JSON;

namespace solnerex.core.localization {
	/// <summary>
	/// A text given by its localization key, resolved for the current locale when shown. On the
	/// wire it is the key alone.
	/// </summary>
	[SerializedLike(typeof(string))]
	public class LocalizableText {
		public string ID;

		public LocalizableText() { }

		public LocalizableText(string id) {
			ID = id;
		}

		public override string ToString() {
			return ID;
		}

		/// <summary>
		/// The text of ID for the current locale, looked up on each read.
		/// </summary>
		public string DisplayText {
			get { return L.LT(ID); }
		}

		/// <summary>
		/// The display text, as LocalizedString converts; null stays null.
		/// </summary>
		public static explicit operator string(LocalizableText text) {
			return text == null ? null : text.DisplayText;
		}
	}
}
