/*
 * Message command that logs the carried AI info text as an error, skipping null or empty text, and
 * completes in the same step without waiting.
 */
using System.Collections;

using solnerex.core.commands;
using solnerex.core.logging.messages;
using solnerex.core.match.commands;

using UnityEngine;

namespace cardinal.src.match.commands.messageCommands
{
	public class AIInfoMessageCommand : Command
	{
		private readonly string message;

		[MessageCommandConstructor]
		public AIInfoMessageCommand( AIInfoMessage message )
		{
			this.message = message.Message;
		}

		protected override IEnumerator execute()
		{
			if ( !string.IsNullOrEmpty( message ) )
			{
				Debug.LogError( "I'm sorry, Dave. " + message );
			}
			yield break;
		}
	}
}
