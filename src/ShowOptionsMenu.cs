/*
 * Runs the options menu as a command coroutine. It registers itself as an indefinite pause source
 * for the whole run, then reads the scene, matchmaking, session, adventure and tournament state to
 * build the menu's configuration flags. After the dialog closes, it runs any post-close routine
 * the dialog left in the return data and may reopen a new menu. With no such routine on the main
 * menu, it applies a changed locale, logs the session out and moves to the Foyer scene.
 * currentCommand always holds the step in progress, so Interrupted can stop it.
 */
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.matchmaking;
using solnerex.core.session;
using System.Collections;

using cardinal;
using cardinal.narthex.data;
using cardinal.src.account;
using cardinal.src.dialogs;
using cardinal.src.localization;
using cardinal.src.match;
using cardinal.src.settings;
using cardinal.src.ui.commands;
using solnerex.core.asynctournament;

public class ShowOptionsMenu : Command, IPausePoolSource, IReceivesInterrupt
{
	public ShowOptionsMenu(IDialog prefab)
	{
		this.prefab = prefab;
	}

	protected override IEnumerator execute()
	{
		PauseTimePool pausePool = null;
		// The pool is optional; without one, no pausing is done.
		if (Finder.TryFind(out pausePool))
		{
			pausePool.AddSource(this);
		}
		
		MatchmakingProvider matchmaking = Finder.FindOrThrow<MatchmakingProvider>();
		State matchState = matchmaking.Current;

		SceneChangeModel sceneChangeModel = Finder.FindOrThrow<SceneChangeModel>();


		HydraMatchData matchData = Finder.TryFind<HydraMatchData>();
		// When the scene is the match scene and matchmaking has no state, this is true even if no
		// match data exists. When a state exists, the status must be Found and the player must not
		// be observing.
		bool playingMatch = sceneChangeModel.CurrentScene == SceneName.Match && (matchState == null || (matchState.Status == Statuses.Found && matchData !=null && !matchData.ObserverModel.IsObserving));
		bool observing = sceneChangeModel.CurrentScene == SceneName.Match && matchData != null && matchData.ObserverModel.IsObserving; 
		bool inLanding = sceneChangeModel.CurrentScene == SceneName.MainMenu;
		SessionProvider session = Finder.FindOrThrow<SessionProvider>();
		bool loggedIn = session.Initialized;

		AdventureProvider adventureProvider;
		// Short-circuit order matters: the provider and its selected mode are tested before
		// SelectedAdventure is read.
		bool inAdventure = Finder.TryFind<AdventureProvider>(out adventureProvider) && adventureProvider.SelectedMode != null && adventureProvider.SelectedAdventure.State == cardinal.adventure.AdventureModel.States.Playing && sceneChangeModel.CurrentScene == SceneName.Adventure;
		// The account lookup happens only when logged in, so a guest check never runs without a
		// session.
		bool isGuestAccount = loggedIn && Finder.FindOrThrow<AccountProvider>().Account.GetOne<AccountGuestData>().IsGuest;

		bool inGauntlet = false;
		AsyncTournamentsProvider asyncTournamentsProvider;
		// Requires the gauntlet scene, a provider, a selected tournament and non-null progress for
		// it.
		if (sceneChangeModel.CurrentScene == SceneName.Gauntlet && Finder.TryFind(out asyncTournamentsProvider))
		{
			var selTournament = asyncTournamentsProvider.SelectedTournament;
			if (selTournament != null)
			{
				var progress = asyncTournamentsProvider.GetTournamentProgress(selTournament.ID);
				if (progress != null)
				{
					inGauntlet = true;
				}
			}
		}
		
		DataComposition dialogData = new DataComposition();
		// Kept in a field so that Interrupted and the post-close logic can read what the dialog
		// wrote into it.
		returnData = new OptionsMenuReturnData();
		dialogData.Add(	returnData, 
						new MessageDialogOpenSoundData(MessageDialog.OpenSounds.DEFAULT),
						new OptionsMenuConfiguration(playingMatch, inAdventure, loggedIn, inLanding, isGuestAccount, inGauntlet, observing));

		LocaleProvider localeProvider;
		LocaleDropdownData locale;
		// The locale dropdown is added only on the main menu; elsewhere locale stays null and the
		// locale branch below is skipped.
		if (inLanding)
		{
			Finder.FindOrThrow(out localeProvider);
			locale = new LocaleDropdownData(localeProvider);
			dialogData.Add(locale);
		}
		else
		{
			locale = null;
			localeProvider = null;
		}

		currentCommand = new ShowDialog(prefab, dialogData).
							WithInterrupt();
		yield return currentCommand.Execute();

		if (returnData.PostCloseRoutine != null)
		{
			currentCommand = returnData.PostCloseRoutine.WithInterrupt();
			// When WaitForPostCloseRoutineChoice is false, the routine is awaited to the end.
			// Otherwise it is started and the coroutine polls once per frame until the flag
			// clears.
			if (!returnData.WaitForPostCloseRoutineChoice)
			{
				yield return currentCommand.Execute();
			}
			else
			{
				currentCommand.Execute();
				while (returnData.WaitForPostCloseRoutineChoice)
					yield return null;
			}

			if (returnData.Reopen)
			{
				// The reopened menu is a new instance that registers its own pause source, while
				// this one stays registered until the nested menu finishes.
				currentCommand = new ShowOptionsMenu(prefab).WithInterrupt();
				yield return currentCommand.Execute();
			}
		}
		else if (locale != null)
		{
			TextLocalization.Locale newLocale = locale.SelectedValue;
			if (newLocale != localeProvider.Locale)
			{
				// The spinner is started but not awaited, while localization loads.
				new ShowSpinner().Execute();
				yield return new InitLocalization(newLocale);
				localeProvider.SetPreference(newLocale);
				
				Finder.FindOrThrow<SessionProvider>().Logout();
				yield return new ChangeScene(SceneName.Foyer).Execute();
			}
		}

		if (pausePool != null)
		{
			pausePool.RemoveSource(this);
		}
    }
	
	bool IPausePoolSource.Indefinite {
		get {
			// Marks this source as pausing with no fixed end.
			return true;
		}
	}
	
	float IPausePoolSource.ProcessDelta(float delta)
	{
		// Reports zero elapsed time for every delta while this source is registered.
		return 0.0f;
	}

	public void Interrupted()
	{
		// Clearing Reopen first stops an interrupted menu from opening a new one.
		returnData.Reopen = false;
		currentCommand.Interrupt();
	}
	
	private readonly IDialog prefab;
	private InterruptableCommand currentCommand;
	private OptionsMenuReturnData returnData;
}
