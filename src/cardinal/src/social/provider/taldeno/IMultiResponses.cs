/*
 * Wraps a sequence of responses of type T.
 */
using System.Collections.Generic;

namespace cardinal.src.social.provider.taldeno
{
	public interface IMultiResponses<T>
	{
		IEnumerable<T> Responses { get; }
	}
}
