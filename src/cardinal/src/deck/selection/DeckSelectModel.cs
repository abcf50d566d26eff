/*
 * Builds the DataComposition behind the deck select dialog and reads its results back afterwards.
 * The three-argument Create gathers state from Finder services (decks, account feature locks,
 * feature switchboard, rank) and from Prefs, works out the defaults, then hands everything to the
 * long Create, which only assembles components. After the dialog closes, the Get accessors read
 * the outcome, and SavePrefs stores the chosen difficulty and play mode so the next open starts
 * from them.
 */
namespace cardinal.src.deck.selection
{
    using cardinal.data;
    using cardinal.preferences;
    using cardinal.src.account;
    using cardinal.src.ranked;
    using cardinal.src.stories.data;
    using solnerex.core;
    using solnerex.core.account;
    using solnerex.core.data.composition;
    using solnerex.core.deck;
    using solnerex.core.switchboard;
    using hydra.enums;
    using System.Collections.Generic;
    using System.Linq;

    public static class DeckSelectModel
    {
        /// <summary>
        /// The play mode the dialog has selected; it is stored in Prefs.LastSelectedPlayMode and
        /// carried inside SelectedVersusMode.
        /// </summary>
        public enum Modes
        {
            Practice,
            Casual,
            Ranked
        }

        /// <summary>
        /// Assembles the model purely from its arguments with no service lookups, which is why a
        /// test harness can call it with fake decks.
        /// </summary>
        public static DataComposition Create(
            DeckSelectMode mode,
            IList<DeckComponent> availableDecks,
            DeckComponent selectedDeck,
            AIDifficulties difficulty = AIDifficulties.Easy,
            Modes selectedMode = Modes.Practice,
            AIDifficulties maxDifficultyUnlocked = AIDifficulties.Hard,
            bool allowRanked = true,
            IRank currentRank = null,
            bool showDeckModTutorial = false,
            bool showSecondAvailableDeckTutorial = false,
            bool allowCasual = true,
            StoryNodeComponent storyNode = null)
        {
            // The deck list, the selected deck and the dialog mode go in at construction; the
            // remaining components are added afterwards.
            DataComposition data = new DataComposition(
                new DataComponent[]
                {
                    new SimpleListComponent<DeckComponent>(availableDecks),
                    new SelectedDeckData(selectedDeck),
                    new ModeData(mode)
                });

            data.Add(new SelectedAIDifficulty(difficulty, maxDifficultyUnlocked));

            // Ranked gives true and Casual gives false. For Practice the value is false when
            // casual is allowed, otherwise allowRanked; for example Practice with allowCasual
            // false and allowRanked true gives true.
            bool isRanked = (selectedMode == Modes.Ranked) ? true :
                (selectedMode == Modes.Casual) ? false :
                allowCasual ? false : allowRanked;

            data.Add(new SelectedVersusMode(isRanked, allowRanked, currentRank, allowCasual, selectedMode));

            // A story node component exists only when one is passed in; the composition receives
            // its Clone result rather than the caller's instance.
            if (storyNode != null)
            {
                data.Add(storyNode.Clone());
            }

            data.Add(new DeckSelectTutorialData(showDeckModTutorial, showSecondAvailableDeckTutorial));

            return data;
        }

        /// <summary>
        /// Returns the lower of two difficulties by integer value, or a when they are equal.
        /// </summary>
        private static AIDifficulties Min(AIDifficulties a, AIDifficulties b)
        {
            return (int)a > (int)b ? b : a;
        }

        /// <summary>
        /// Reads live account, switchboard, rank and preference state and resolves the defaults
        /// before delegating to the full Create.
        /// </summary>
        public static DataComposition Create(DeckSelectMode mode, DeckID selectedDeckID, StoryNodeComponent storyNode)
        {
            Decks decks = Finder.FindOrThrow<Decks>();

            var availableDecks = getAvailableDecks(decks);
            var selectedDeck = getSelectedDeck(decks, availableDecks, selectedDeckID);

            AIDifficulties maxUnlocked;

            var account = Finder.FindOrThrow<AccountProvider>().Account;

            FeatureLocks featureLocks = account.GetOne<FeatureLocks>();

            // The checks are ordered: a locked Adept unlock gives Easy even if the Expert unlock
            // is set, Adept without Expert gives Medium, and both together give Hard.
            if (!featureLocks.AIAdeptUnlock)
            {
                maxUnlocked = AIDifficulties.Easy;
            }
            else if (!featureLocks.AIExpertUnlock)
            {
                maxUnlocked = AIDifficulties.Medium;
            }
            else
            {
                maxUnlocked = AIDifficulties.Hard;
            }

            AIDifficulties lastDifficulty = Prefs.LastPracticeDifficulty;

            var featureSwitchboard = Finder.FindOrThrow<FeatureSwitchboard>();

            // Each play mode is allowed only while its switchboard feature reports Open.
            bool allowPractice = featureSwitchboard.GetStatus("matchpvefeature").Open;
            bool allowCasual = featureSwitchboard.GetStatus("matchcasualpvpfeature").Open;
            bool allowRanked = featureSwitchboard.GetStatus("matchrankedpvpfeature").Open;

            Modes defaultMode = Prefs.LastSelectedPlayMode;

            // Only the first matching branch applies. Both versus modes closed forces Practice,
            // even if practice is closed too. Last mode Casual with casual closed becomes Ranked,
            // and last mode Ranked with ranked closed becomes Casual. Last mode Practice with
            // practice closed becomes Casual, or Ranked when casual is also closed.
            if (!allowCasual && !allowRanked)
            {
                defaultMode = Modes.Practice;
            }
            else if (!allowCasual && defaultMode == Modes.Casual)
            {
                defaultMode = Modes.Ranked;
            }
            else if (!allowRanked && defaultMode == Modes.Ranked)
            {
                defaultMode = Modes.Casual;
            }
            else if (!allowPractice && defaultMode == Modes.Practice)
            {
                defaultMode = !allowCasual ? Modes.Ranked : Modes.Casual;
            }

            var rank = Finder.FindOrThrow<RankProvider>().CurrentRank;

            bool showSecondAvailableDeckTutorial = false;
            // The second-deck tutorial shows only if its preference is still set and more than one
            // deck passes SelectableDecksFilter, a different filter from the one that builds the
            // visible list.
            if ((bool)Prefs.ShowSecondDeckAvailableMessage)
            {
                if (Finder.FindOrThrow<Decks>().All.Values.Where(DeckUtil.SelectableDecksFilter).Count() > 1)
                {
                    showSecondAvailableDeckTutorial = true;
                }
            }

            return Create(
                mode,
                availableDecks,
                selectedDeck,
                lastDifficulty,
                defaultMode,
                maxUnlocked,
                allowRanked,
                rank,
                (bool)Prefs.ShowDeckModTutorial,
                showSecondAvailableDeckTutorial,
                allowCasual,
                storyNode: storyNode);
        }

        public static DeckSelectMode GetMode(DataComposition data)
        {
            return data.GetOne<ModeData>().Mode;
        }

        /// <summary>
        /// Save the components of the deck select dialog that should be saved.
        /// </summary>
        public static void SavePrefs(DataComposition data)
        {
            SelectedAIDifficulty difficultyComponent;

            // TryGetOne lets a composition lacking either component skip that preference instead
            // of failing.
            if (data.TryGetOne(out difficultyComponent))
            {
                Prefs.LastPracticeDifficulty.Set(difficultyComponent.Selected);
            }

            SelectedVersusMode versusMode;

            if (data.TryGetOne(out versusMode))
            {
                Prefs.LastSelectedPlayMode.Set(versusMode.Mode);
            }
        }

        /// <summary>
        /// Counts as a cancel when no edit was requested and no deck was chosen.
        /// </summary>
        public static bool GetIsCancel(DataComposition data)
        {
            SelectedDeckData deckData = data.GetOne<SelectedDeckData>();

            return !deckData.EditRequested && deckData.Selected == null;
        }

        public static bool GetIsRankedSelected(DataComposition data)
        {
            return data.GetOne<SelectedVersusMode>().IsRanked;
        }

        public static Modes GetSelectedMode(DataComposition data)
        {
            return data.GetOne<SelectedVersusMode>().Mode;
        }

        public static AIDifficulties GetDifficultySelected(DataComposition data)
        {
            return data.GetOne<SelectedAIDifficulty>().Selected;
        }

        public static bool GetIsDeckEdit(DataComposition data)
        {
            return data.GetOne<SelectedDeckData>().EditRequested;
        }

        public static bool GetIsNewDeckBuild(DataComposition data)
        {
            return data.GetOne<SelectedDeckData>().NewDeckBuildRequested;
        }

        /// <summary>
        /// A highlighted deck counts only when play or edit was requested; otherwise the result is
        /// null.
        /// </summary>
        public static DeckComponent GetSelectedDeck(DataComposition data)
        {
            SelectedDeckData deckData = data.GetOne<SelectedDeckData>();

            return (deckData.PlayRequested || deckData.EditRequested) ?
                deckData.Selected :
                null;
        }

        /// <summary>
        /// Resolves the preselected deck in order. First it looks up the ID among all decks and
        /// rejects the match if the deck is no longer selectable. If the ID is unknown, it matches
        /// against each available deck's original definition ID. Failing both, it takes the first
        /// available deck. The result is null only when no decks are available.
        /// </summary>
        private static DeckComponent getSelectedDeck(
            Decks decks,
            IList<DeckComponent> availableDecks,
            DeckID autoSelectedDeck)
        {
            DeckComponent selectedDeck = null;

            if (autoSelectedDeck != null)
            {
                // We tried to pre-select a deck.  Let's find it.
                if (decks.All.TryGetValue(autoSelectedDeck, out selectedDeck))
                {
                    // The server still thinks it's selectable, but it might have been taken away locally.
                    if (!DeckUtil.SelectableDecksFilter(selectedDeck))
                    {
                        selectedDeck = null;
                    }
                }
                else
                {
                    // Find the deck with the old id.
                    foreach (var availableDeck in availableDecks)
                    {
                        // A deck found by ID but rejected as unselectable never reaches this
                        // original-ID search and falls straight through to the first available
                        // deck.
                        if (availableDeck.GetOne<CampaignDeckData>().OrigDeckDefinition == autoSelectedDeck)
                        {
                            selectedDeck = availableDeck;
                            break;
                        }
                    }
                }
            }

            if (selectedDeck == null && availableDecks.Count > 0)
            {
                // We didn't find our pre-selected deck.  Just select the first one.
                selectedDeck = availableDecks[0];
            }

            return selectedDeck;
        }

        /// <summary>
        /// Keeps the decks that pass ShowInDeckSelectFilter, sorts them with DeckSort and returns
        /// them read-only; index 0 of this order becomes the fallback selection.
        /// </summary>
        private static System.Collections.ObjectModel.ReadOnlyCollection<DeckComponent> getAvailableDecks(
            Decks decks)
        {
            List<DeckComponent> availableDecks = new List<DeckComponent>();

            foreach (var kvp in decks.All)
            {
                if (DeckUtil.ShowInDeckSelectFilter(kvp.Value))
                {
                    availableDecks.Add(kvp.Value);
                }
            }

            availableDecks.Sort(new DeckSort());

            return availableDecks.AsReadOnly();
        }
    }
}
