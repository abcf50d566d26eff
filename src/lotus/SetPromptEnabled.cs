/*
 * Sends a client action that sets the prompt to a fixed enabled state when executed. Undo sends
 * the opposite state. Each path yields one Send decorator wrapping a RunClientAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using solnerex.core.eventTriggers.messages.incoming;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using UnityEngine;
using Random = UnityEngine.Random;
namespace lotus
{
	public class SetPromptEnabled : OfflineAction
	{
		private bool enabled;

		public SetPromptEnabled ( bool e )
		{
			this.enabled = e;
		}

		public override IEnumerable<OfflineAction> execute ()
		{

			SetPrompt setIt = new SetPrompt (enabled);


			yield return OfflineActionDecorators.Send (new RunClientAction { ClientAction = setIt });
		}
		protected override IEnumerable<OfflineAction> undo(OfflineContext context)
		{
			// Undo negates the stored flag, so an action built with true sends false here.
			SetPrompt setIt = new SetPrompt (!enabled);
			
			yield return OfflineActionDecorators.Send (new RunClientAction { ClientAction = setIt });
		}
	}

}
