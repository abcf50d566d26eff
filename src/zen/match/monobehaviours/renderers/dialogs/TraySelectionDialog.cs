/*
 * Lets the player pick a tray, with only trays at or below the current level usable, and keeps the
 * choice in preferences.
 */
using System;
using System.Collections;
using System.Linq;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.settings.playerPrefs.definitions;
using offlineChallenges;
using UnityEngine;
using UnityEngine.UI;
using zen.src.challenges;
using zen.src.menus;
using zen.src.preferences;
namespace zen.match.monobehaviours.renderers.dialogs
{
	public class TraySelectionDialog : DialogRenderer
	{
		public override IEnumerator Show()
		{
			yield return base.Show();
			int tray = Prefs.SelectedTray.Get().Get();
			int level = Finder.FindOrThrow<LevelUtil>().GetCurrentLevel().Level;
			// A stored -1, or a tray above the current level, falls back to the level: for
			// example, tray 7 at level 5 becomes tray 5.
			if (tray == -1 || tray > level)
			{
				tray = level;
			}
			for (int i = 0; i < this.trayList.Count<Button>(); i++)
			{
				this.trayList[i].interactable = (i <= level - 1);
			}
			// Trays are stored 1-based but buttons are indexed from 0, hence the minus one here
			// and the plus one in SelectTray.
			this.SelectTray(tray - 1);
			yield break;
		}

		public void SelectTray(int trayIndex)
		{
			// Kept in memory only; GoBack saves it and then asks for a progress sync.
			Prefs.SelectedTray.SetWithoutSave(trayIndex + 1);
			for (int i = 0; i < this.trayList.Count<Button>(); i++)
			{
				this.trayList[i].GetComponent<Animator>().SetBool("Selected", i == trayIndex);
			}
		}

		public override void GoBack()
		{
			base.GoBack();
			Prefs.SelectedTray.Save();
			Finder.FindOrThrow<OfflineChallenges>().TryToSyncProgressWithServer();
		}

		[SerializeField]
		private Button[] trayList = null;
	}
}
