namespace solnerex.core.localization {
	/// <summary>
	/// A source of localized texts by key. Version moves on whenever its texts change.
	/// </summary>
	public interface ILocalizer {
		ulong Version { get; }
		bool Disabled { get; set; }
		void Clear();
		bool TryLocalize(string key, out string text);
	}
}
