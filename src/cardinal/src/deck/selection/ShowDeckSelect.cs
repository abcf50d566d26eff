/*
 * Command that shows the deck selection dialog and, once it ends, publishes the player's choices
 * through read-only output properties. While the dialog is open, an incoming friend challenge
 * interrupts it, unless the mode is FriendChallenge. An outside interrupt does the same through
 * IReceivesInterrupt. After the dialog finishes, the command removes the challenge listener and
 * saves preferences unless the dialog was cancelled. It also clears the second-deck tutorial flag
 * when that tutorial was shown, then copies the results out of the shared data composition. The
 * outputs hold their defaults until execute has run to the end.
 */
using System.Collections;
using UnityEngine;
using cardinal;
using cardinal.preferences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.deck;
using cardinal.src.social.provider;
using solnerex.core.account;
using cardinal.src.ui.commands;
using cardinal.src.stories.data;

namespace cardinal.src.deck.selection {
  public class ShowDeckSelect : Command, IDeckSelectCommand, IReceivesInterrupt {

    private readonly DeckSelectMode mode;
    private readonly DeckID autoSelectedDeck;
    private readonly StoryNodeComponent storyNode;

    private bool listeningToSocial = false;
    private CardinalSocialProvider socialProvider;

    /// <summary>
    /// Set only in execute, so an interrupt or challenge that arrives before the dialog is built is
    /// ignored.
    /// </summary>
    private InterruptableCommand dialog;

    public ShowDeckSelect(
      DeckSelectMode mode,
      DeckID autoSelectedDeck,
      StoryNodeComponent storyNode = null
    ) {
      this.mode = mode;
      this.autoSelectedDeck = autoSelectedDeck;
      this.storyNode = storyNode;
    }
    #region Outputs
    public bool IsRankedSelected { get; private set; }
    public DeckSelectModel.Modes SelectedMode { get; private set; }
    public global::hydra.enums.AIDifficulties SelectedDifficulty { get; private set;}
    public DeckComponent SelectedDeck { get; private set; }
    public bool EditRequested { get; private set; }
    public bool IsNewDeckRequested { get; private set; }

    #endregion

    protected override IEnumerator execute() {
      // In FriendChallenge mode no challenge listener is attached, so listeningToSocial stays
      // false and removeSocialListener does nothing.
      if (mode != DeckSelectMode.FriendChallenge) {
        #region social callsigns
        Finder.FindOrThrow(out socialProvider);
        listeningToSocial = true;
        socialProvider.OnIncomingChallengeOpenDeckSelect += handleSocialInterrupt;
        #endregion
      }

      var memWatchDog = Finder.FindOrThrow<MemoryWatchdog>();

      // On devices the watchdog reports as minimum spec, a FreeMemoryCommand runs before the
      // dialog model and prefab are loaded.
      if (memWatchDog.isMemoryMinSpecDevice()) {
        CommandUtil.Execute(new FreeMemoryCommand());
      }

      // This composition is handed to the dialog and read back afterwards, so the dialog's choices
      // come back through the same object.
      var data = DeckSelectModel.Create(mode, autoSelectedDeck, storyNode);

      {
        var prefab = CommonDialogs.Find().DeckSelect;

        dialog = new ShowDialog(prefab, data).WithInterrupt();

        // execute the dlog
        foreach (var step in (Command)dialog) {
          // Passing each step up lets the runner of this command drive the dialog, and execute
          // resumes only after the dialog finishes or is interrupted.
          yield return step;
        }
      }

      // The challenge handler may already have removed the listener, and the flag makes this
      // second call harmless.
      removeSocialListener();

      // Preferences are saved only for a confirmed selection, so a cancel keeps the previous saved
      // choices.
      if (!DeckSelectModel.GetIsCancel(data)) {
        DeckSelectModel.SavePrefs(data);
      }

      var tutorialData = data.GetOne<DeckSelectTutorialData>();

      if (tutorialData.ShowSecondAvailableDeckTutorial) {
        Prefs.ShowSecondDeckAvailableMessage.Set(false);
      }

      // Each output is read from the composition the dialog edited; on cancel they reflect
      // whatever state the model holds.
      EditRequested = DeckSelectModel.GetIsDeckEdit(data);
      IsNewDeckRequested = DeckSelectModel.GetIsNewDeckBuild(data);
      SelectedDeck = DeckSelectModel.GetSelectedDeck(data);
      SelectedDifficulty = DeckSelectModel.GetDifficultySelected(data);
      SelectedMode = DeckSelectModel.GetSelectedMode(data);
      IsRankedSelected = DeckSelectModel.GetIsRankedSelected(data);
    }

    void IReceivesInterrupt.Interrupted() {
      if (dialog !=null) dialog.Interrupt();
    }

    /// <summary>
    /// The flag ensures the handler is removed at most once, whichever path reaches this first.
    /// </summary>
    private void removeSocialListener() {
      if (listeningToSocial) {
        listeningToSocial = false;
        socialProvider.OnIncomingChallengeOpenDeckSelect -= handleSocialInterrupt;
      }
    }

    /// <summary>
    /// The first challenge removes the listener before interrupting, so later challenges during the
    /// same dialog do nothing here.
    /// </summary>
    private void handleSocialInterrupt(cardinal.src.social.data.FriendChallenge challenge) {
      removeSocialListener();

      if (dialog != null)
        dialog.Interrupt();
    }
  }
}
