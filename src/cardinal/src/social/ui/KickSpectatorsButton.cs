/*
 * Button handler that runs a KickMatchObservers command, with a null argument, through the scene's
 * command executor.
 */
using cardinal.src.match.commands;
using solnerex.core;
using UnityEngine;
using solnerex.core.commands;

namespace cardinal.src.social.ui
{
	class KickSpectatorsButton : MonoBehaviour 
	{
		public void Event_KickUsers() 
		{
            Finder.FindOrThrow<CommandExecutor>().Execute(new KickMatchObservers(null));
		}
	}
}
