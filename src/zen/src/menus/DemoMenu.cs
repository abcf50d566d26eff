/*
 * Demo menu buttons: both start an offline match with one human named "You" and differ only in the
 * other StartOfflineMatch arguments.
 */
using UnityEngine;
using solnerex.core.commands;
using zen.src.match.offlinePlay;
using hydra.enums;

namespace zen.src.menus
{
	internal class DemoMenu : MonoBehaviour
	{
		public void PlayQuickMatch ()
		{
			CommandUtil.Execute (new StartOfflineMatch (4, new string[]{ "You" }, false, 5, false));
		}
		
		public void PlayTutorial ()
		{
			CommandUtil.Execute (new StartOfflineMatch (4, new string[]{ "You" }, true, 10, false));
		}
	}
}
