/*
 * Credentials that also carry a settable token string.
 */
using cardinal.src.util;
using solnerex.core.data;
using solnerex.core.wargServer.authentication;

namespace cardinal.login.authentication
{
	public interface IBeamCredentials : ICredentials
	{
		string Token { get; set; }
	}
}
