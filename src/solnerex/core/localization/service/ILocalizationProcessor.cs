/*
 * Single-method contract that processes a string-keyed map of LocalizationRelease values.
 */
using System.Collections.Generic;

namespace solnerex.core.localization.service
{
	public interface ILocalizationProcessor
	{
		void Process(IDictionary<string, LocalizationRelease> map);
	}
}
