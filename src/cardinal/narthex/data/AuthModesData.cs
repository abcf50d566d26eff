/*
 * Dropdown data whose options are a fixed, read-only list of two auth type strings that all
 * instances share.
 */
using System.Collections.ObjectModel;
using solnerex.core.data.composition;

namespace cardinal.narthex.data
{
	public class AuthModesData : DropdownData<string>
	{
		static readonly ReadOnlyCollection<string> SortedSupportedTypes = new ReadOnlyCollection<string>(new[] { "Hydra", "sha1" });

		public AuthModesData() : base(SortedSupportedTypes) { }
	}
}
