/*
 * Opens the resign dialog from the playmat: it stops game time by setting timeScale to zero, runs
 * the dialog's Show command, and disables selections.
 */
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using UnityEngine.EventSystems;
using zen.src.menus;
using zen.src.zen.match;

namespace zen.src.match.monobehaviours.renderers.dialogs {
	public class PlaymatResignButton : MonoBehaviour {
		public void Open() {
			Time.timeScale = 0;

			CommandUtil.Execute(Finder.FindOrThrow<ResignDialogRenderer>().FromPlaymat().Show());
			Finder.FindOrThrow<ZenClickAndDrag>().disableSelections = true;
		}
	}
}
