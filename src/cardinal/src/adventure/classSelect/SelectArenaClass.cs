/*
 * Runs the class-pick flow as a command. It plays a voiceover for the chosen class and shows the
 * confirmation dialog. If button index 1 is clicked, it disables every tile collider and sends
 * AdventureSelectColorCommand with the pick's id and the current draft entry. On success it waits
 * for the selected adventure to initialize again, calls the optional callback and changes to the
 * Adventure scene. A disconnect is only logged; any other failure shows a draft error and returns
 * to the main menu. On every path except success, the colliders are re-enabled and each tile is
 * deselected.
 */
using System;
using System.Collections;
using hydra.enums;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;
using solnerex.core.session;

namespace cardinal.src.adventure.classSelect
{
	public class SelectArenaClass : Command
	{
		/// <summary>
		/// Status codes checked against the select command's result: DisconnectedCode only logs,
		/// and ScheduledDraftExpiredCode picks a specific error message.
		/// </summary>
		private const int DisconnectedCode = -3;
		private const int ScheduledDraftExpiredCode = 4100002;

		private DialogReturnData dialogReturnData;
		private DataComposition classPickDataComposition;
		private IDialog confirmationDialog;
		private Collider[] classPickColliders;
		private Action callback;
		private PlayVoiceover playClassSelectedVO;

		public SelectArenaClass(DialogReturnData dialogReturnData, DataComposition classPickDataComposition, IDialog confirmationDialog, Collider[] classPickColliders, Action callback=null)
		{
			this.dialogReturnData = dialogReturnData;
			this.classPickDataComposition = classPickDataComposition;
			this.confirmationDialog = confirmationDialog;
			this.classPickColliders = classPickColliders;
			this.callback = callback;
		}

		protected override IEnumerator execute()
		{
			var classPickData = classPickDataComposition.GetOne<ArenaClassPickData>();

			//Play Class Pick Voice-Over
			var mode = classPickDataComposition.GetOne<ArenaModeData>().Mode;
			var adventureProvider = AdventureProvider.Find();
			var executor = Finder.FindOrThrow<CommandExecutor>();

			// A pick whose ClassName is Abc plays "Chaos_Select_Abc" in Chaos mode and
			// "Select_Abc" otherwise.
			var sound = string.Format("{0}Select_{1}", mode == cardinal.adventure.AdventureModes.Chaos ? "Chaos_" : string.Empty, classPickData.ClassName);
			playClassSelectedVO = new PlayVoiceover(sound);
			Finder.FindOrThrow<CommandExecutor>().Execute(playClassSelectedVO);

			var returnData = this.dialogReturnData;
			var showConfirmation = new ShowDialog(confirmationDialog, this.classPickDataComposition);

			// Steps the ShowDialog enumerator by hand, so this coroutine resumes only after the
			// dialog closes and the clicked button can be read.
			while (showConfirmation.MoveNext())
				yield return showConfirmation.Current;

			var resetTiles = true;
			// Index 1 is the confirming choice; any other index skips straight to resetting the
			// tiles.
			if (returnData.ClickedButtonIndex == 1)
			{
				// With every collider off, no other tile can be clicked while the request is
				// running.
				foreach (var c in this.classPickColliders)
					c.enabled = false;

				// Force a new adventure request so that it matches the current one
				adventureProvider.SelectedAdventure.Initialized = false;

				var selectClass = new cardinal.adventure.commands.AdventureSelectColorCommand(classPickData.Id, adventureProvider.SelectedAdventure.DraftEntryID);
				yield return selectClass;

				var status = selectClass.Status();
				if (status.Succeeded)
				{
					// Success leaves the colliders disabled because the scene is about to change.
					resetTiles = false;

					// Waits for Initialized, which was cleared above, to be set again elsewhere;
					// the loop yields once per frame and has no timeout.
					while(!adventureProvider.SelectedAdventure.Initialized)
						yield return null;

					if (callback != null)
					{
						callback();
					}

					yield return executor.Execute(new ChangeScene(SceneName.Adventure));
				}
				else if (status.Code == DisconnectedCode)
				{
					Debug.LogWarning("Disconnect during AdventureSelectColorCommand.");
				}
				else
				{
					// Starts with the generic message key; only ScheduledDraftExpiredCode maps to
					// a specific key.
					var message = "draftError.message.unspecific";
					switch (status.Code)
					{
						case ScheduledDraftExpiredCode:
							message = "matchmaking.error.ScheduledDraftExpired";
							break;
					}

					yield return new ShowError("draftError.title", message, status);
					yield return CommandUtil.Execute(new ChangeScene(SceneName.MainMenu, true, true));
				}
			}

			// Reached after a declined dialog, a disconnect or a failed request, including after
			// the change to the main menu scene.
			if (resetTiles)
			{
				foreach (var c in this.classPickColliders)
				{
					c.enabled = true;
					c.GetComponent<ConfigureArenaClassAnimator>().DeselectClass();
				}
			}
		}
	}
}
