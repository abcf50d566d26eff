/*
 * Failable command that exposes the successful authentication result.
 */
using solnerex.core.account.messages;
using solnerex.core.commands;

namespace cardinal.src.foyer.commands
{
	public interface IAuthCommand:IFailable
	{
		AuthenticationSuccessful Authentication{get;}
	}
}
