/*
 * Repository contract that writes a string-keyed LocalizationRelease map, reads a string-to-string
 * checksum dictionary and offers Clear. Each out ErrorInfo overload reports a failure of its call.
 */
using System.Collections.Generic;

namespace solnerex.core.localization.service
{

	public interface ILocaleRepository
	{
		void Write(IDictionary<string, LocalizationRelease> map);
		void Write(IDictionary<string, LocalizationRelease> map, out ErrorInfo error);
		Dictionary<string, string> GetChecksums();
		Dictionary<string, string> GetChecksums(out ErrorInfo error);
		void Clear();
	}
}
