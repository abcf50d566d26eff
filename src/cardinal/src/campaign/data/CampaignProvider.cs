/*
 * Tracks the player's position in a scenario tree: roots without a parent are campaigns, their
 * children are acts, and the acts' children are chapters. Selected is cached together with version
 * numbers. updateSelected resets it to the first open chapter when the scenarios or the selected
 * scenario change version, or when nothing is selected. Index helpers map scenarios to positions
 * among their siblings and back. Start must run and the scenarios must be initialized before
 * Selected or Completed is read. Several getters clear their value as they return it, and a
 * session disconnect clears the selection and the deck-select state.
 */
using System;
using System.Linq;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.ids;
using solnerex.core.progression;

using cardinal.src.campaign.data;
using solnerex.core.session;
using hydra.attributes;
using hydra.enums;

namespace cardinal.src.campaign.data
{
public class CampaignProvider : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Last scenario passed to SignalMissionCutsceneViewed; ShouldViewSelectedCutscene compares the
    /// selection against it.
    /// </summary>
    private ScenarioComponent lastViewedCutscene;

    public bool PreserveSelectedScenario = false;
    public bool HideChapterSelect = false;
    public bool ReplayingCompletedChapter = false;
    public int SelectedCampaignIndex = 0;


    private Scenarios scenarios;
    private ScenarioComponent _selected;
    private bool completed;
    /// <summary>
    /// One-shot flag: read through ShowChapterSelectOnFirstChapterTrick, which returns true once
    /// and false afterwards.
    /// </summary>
    private bool showChapterSelectOnFirstChapterTrick = true;

    /// <summary>
    /// Versions seen at the last refresh. Zero means nothing has been recorded yet, which forces a
    /// refresh if a real version differs.
    /// </summary>
    private ulong cachedScenarios = 0;
    private ulong cachedSelected = 0;

    private bool openToDeckSelect;
    private solnerex.core.deck.DeckID autoSelectedDeck;

    private void Start()
    {
        scenarios = Finder.FindOrThrow<Scenarios>();
        solnerex.core.Finder.FindOrThrow<solnerex.core.session.SessionProvider>().AddListener<SessionProvider.Disconnected>(handleDisconnect);
    }

    public bool Initialized
    {
        get { return scenarios != null && scenarios.Initialized; }
    }

    public bool ShowChapterSelectOnFirstChapterTrick
    {
        get
        {
            // The first read returns true and clears the flag, so every later read returns false
            // until a new instance exists.
            var temp = showChapterSelectOnFirstChapterTrick;
            showChapterSelectOnFirstChapterTrick = false;
            return temp;
        }
    }

    public void ResetCampaignConfigurationConditions()
    {
        PreserveSelectedScenario = false;
        HideChapterSelect = false;
        ReplayingCompletedChapter = false;
    }

    public int SelectedChapterIndex
    {
        get
        {
            // -1 means no selection. Reading Selected here also throws if the provider is not
            // initialized.
            if (Selected == null) { return -1; }
            return ChapterIndexForScenario(Selected);
        }
    }

    public int SelectedActIndex
    {
        get
        {
            if (Selected == null) { return -1; }
            return ActIndexForScenario(Selected);
        }
    }

    public ScenarioComponent Selected
    {
        get
        {
            // Throws InvalidOperationException before Start has found the scenarios or while they
            // are not yet initialized.
            assertInitialized();
            return _selected;
        }
        set
        {
            // A version is recorded only when the reference changes. Assigning the same object
            // again leaves cachedSelected as it was.
            if (_selected != value)
            {
                _selected = value;
                if (_selected != null)
                {
                    cachedSelected = _selected.Version;
                }
                else
                {
                    cachedSelected = 0;
                }
            }
        }
    }

    public bool Completed
    {
        get
        {
            assertInitialized();
            // completed is written only by LastChapterAvailable, so the selection is refreshed
            // first to keep this flag current.
            updateSelected();
            return completed;
        }
    }
    
    public bool GetOpenToDeckSelect()
    {
        return this.openToDeckSelect;
    }

    public solnerex.core.deck.DeckID GetAutoSelectedDeck()
    {
        return this.autoSelectedDeck;
    }

    /// <summary>
    /// Hides chapter select and keeps the current scenario so the screen can open straight onto
    /// deck selection with the given deck.
    /// </summary>
    public void OpenToDeckSelect(solnerex.core.deck.DeckID autoSelectedDeck)
    {
        this.openToDeckSelect = true;
        this.autoSelectedDeck = autoSelectedDeck;
        this.HideChapterSelect = true;
        this.PreserveSelectedScenario = true;
    }

    public void Clear()
    {
        this.autoSelectedDeck = null;
        this.openToDeckSelect = false;
        // HideChapterSelect is set to true here as well, unlike
        // ResetCampaignConfigurationConditions.
        this.HideChapterSelect = true;
        this.PreserveSelectedScenario = false;
    }

    void handleDisconnect()
    {
        this.Clear();
        this.lastViewedCutscene = null;
        this.Selected = null;
    }

    public void UpdateSelectedToLatest()
    {
        // Clearing the selection makes updateSelected take its null branch, so the latest chapter
        // is always recomputed.
        Selected = null;
        updateSelected();
    }

    void updateSelected()
    {
        var update = false;
        
		// Any of three triggers forces a refresh: the scenario set changed version, the selected
		// scenario changed version, or nothing is selected.
		if (cachedScenarios != scenarios.Version)
		{
			update = true;
		}
		else if (Selected != null && cachedSelected != Selected.Version)
		{
			update = true;
		}
        else if (Selected == null)
        {
            update = true;
        }
		if (update)
		{
			cachedScenarios = scenarios.Version;
			// The scenario version is stored before selecting, so a later call with no changes
			// skips the tree walk.
			Selected = LastChapterAvailable();
		}
    }

    public bool ActCompleted(int actIndex)
    {
        bool completed = false;

        foreach (var root in scenarios.Roots)
        {
            if (root.Parent == null)
            {
                // Only the first parentless root is checked. The act is indexed directly and
                // Last() throws on an act with no chapters, so actIndex must be valid.
                var act = root.Children[actIndex];
                completed = act.Children.Last().Completed;
                break;
            }
        }
        
        return completed;
    }

    /// <summary>
    /// campaignIdx counts only parentless roots. The result is null when there are fewer campaigns
    /// than that.
    /// </summary>
    public ScenarioComponent ScenarioAtIndex(int campaignIdx, int actIdx, int chapterIdx)
    {
        ScenarioComponent scenario = null;
        int idx = 0;
        foreach(var root in scenarios.Roots)
        {
            if(root.Parent != null)
            {
                continue;
            }

            if(idx == campaignIdx)
            {
                var act = root.Children[actIdx];
                var _scenario = act.Children[chapterIdx];
                scenario = _scenario;
                break;
            }
	    idx ++;
        }

        return scenario;
    }

    /// <summary>
    /// Walks campaigns, then acts, then chapters, and returns the first chapter that is available
    /// and not completed. Example: act 1 [movie, game A done] and act 2 [game B not done,
    /// available] returns B with completed false. If a campaign has no such chapter, completed
    /// becomes true and the result is the last game scene of that campaign's final act, or null if
    /// that act has none. cachedSelected is zeroed here, so if the setter receives the same
    /// reference the cache stays zero.
    /// </summary>
    public ScenarioComponent LastChapterAvailable()
    {
        ScenarioComponent lastMission = null;
        cachedSelected = 0;
        completed = false;

        ScenarioComponent highestCompletedScenario = null;
        bool changed = false;
        foreach (var root in scenarios.Roots)
        {
            if (changed) {
                break;
            }
            if (root.Parent != null)
            {
                continue;
            }
            foreach (var act in root.Children)
            {
                if (changed) {
                    break;
                }
                // Reset for each act, so the fallback only ever comes from the last act walked.
                highestCompletedScenario = null;
                foreach (var chapter in act.Children)
                {
                    if (IsGameScene(chapter))
                    {
                        highestCompletedScenario = chapter;
                    }
                    if (!chapter.Completed && chapter.Available)
                    {
                        changed = true;
                        this.completed = false;
                        lastMission = chapter;
                        break;
                    }
                }
            }
            if (!changed)
            {
                // Player completed game, and should be shown the Last Completed Scenario
                this.completed = true;
                lastMission = highestCompletedScenario;
            }
        }
        
        return lastMission;
    }

    /// <summary>
    /// Position among siblings matched by ScenarioID; campaigns are looked up among the roots. If
    /// nothing matches, the result is the list's count. Example: siblings [X, Y, Z] and scenario Y
    /// gives 1.
    /// </summary>
    int ScenarioIndex(ScenarioComponent scenario)
    {
        var list = scenarios.Roots;
        if (scenario.Parent != null)
        {
            list = scenario.Parent.Children;
        }

        int index = 0;
        foreach (var scenarioRoot in list)
        {
            if (scenario.ScenarioID == scenarioRoot.ScenarioID)
            {
                break;
            }
            index++;
        }
        return index;
    }

    /// <summary>
    /// The act's index is the parent's position among its own siblings. A scenario without a parent
    /// would pass null to ScenarioIndex.
    /// </summary>
    public int ActIndexForScenario(ScenarioComponent scenario)
    {
        var parent = scenario.Parent;
        var index = ScenarioIndex(parent);
        return index;
    }

    public int ChapterIndexForScenario(ScenarioComponent scenario)
    {
        var index = ScenarioIndex(scenario);
        return index;
    }

    /// <summary>
    /// One-based count of non-movie scenes up to and including the match, across all campaigns.
    /// Example: an act [movie, game A, loot R, game B] gives 3 for B, because loot counts and the
    /// movie does not. A movie scene gets the count of non-movie scenes before it.
    /// SelectedCampaignIndex is overwritten with the number of campaigns visited so far, which
    /// gives 1 for a match in the first campaign. With no match, the result is the total count.
    /// </summary>
    public int AbsoluteChapterIndex(ScenarioComponent scenario)
    {
        var idx = 0;
        SelectedCampaignIndex = 0;

        for (var rootIdx = 0; rootIdx < scenarios.Roots.Count; ++rootIdx)
        {
            var root = scenarios.Roots[rootIdx];
            if (root.Parent == null)
            {
                SelectedCampaignIndex++;
                for (var actIdx = 0; actIdx < root.Children.Count; ++actIdx)
                {
                    var act = root.Children[actIdx];

                    for (var sceneIdx = 0; sceneIdx < act.Children.Count; ++sceneIdx)
                    {
                        var scene = act.Children[sceneIdx];

                        if (!IsMovieScene(scene))
                        {
                            idx++;
                        }

                        if (scenario.ScenarioID == scene.ScenarioID)
                        {
                            return idx;
                        }
                    }
                }
            }
        }
        return idx;
    }

    public int CampaignIndexForScenario(ScenarioComponent scenario)
    {
        return 0;
    }

    public static bool IsMovieScene(ScenarioComponent scenario)
    {
        // A scenario without a type has no value, so all three checks return false for it.
        var isMovieScene = scenario.GetAttribute<ScenarioTypes?>(HydraAttributes.HydraScenarioType).Value;
        return isMovieScene.HasValue && isMovieScene.Value == ScenarioTypes.MovieNode;
    }

    public static bool IsRewardsScene(ScenarioComponent scenario)
    {
        var isRewardScene = scenario.GetAttribute<ScenarioTypes?>(HydraAttributes.HydraScenarioType).Value;
        return isRewardScene.HasValue && isRewardScene.Value == ScenarioTypes.LootNode;
    }

    public static bool IsGameScene(ScenarioComponent scenario)
    {
        var isGameScene = scenario.GetAttribute<ScenarioTypes?>(HydraAttributes.HydraScenarioType).Value;
        return isGameScene.HasValue && isGameScene.Value == ScenarioTypes.Game;
    }
    
	/// <summary>
	/// True only when the scenario is the last game scene among its siblings; a null scenario or a
	/// campaign root gives false.
	/// </summary>
	public static bool LastPlayableMissionInAct(ScenarioComponent scenario)
	{
		return scenario != null && scenario.Parent != null && scenario == scenario.Parent.Children.LastOrDefault(CampaignProvider.IsGameScene);
	}
	
    /// <summary>
    /// Chapter numbers are one-based and count only game scenes in the first campaign, across its
    /// acts. Example: act 1 [movie, game A] and act 2 [game B], with number 2, gives B. Zero or a
    /// number past the end throws IndexOutOfRangeException, and First throws if there is no
    /// parentless root.
    /// </summary>
    public ScenarioComponent GetChapterByNumber(UInt32 chapterNumber)
    {
        ScenarioComponent scenario = null;
        if(chapterNumber == 0)
        {
            throw new IndexOutOfRangeException("Zero is not a valid chapter number. Chapters are index-by-one.");
        }
   
        UInt32 gameChapters = 0;
        var campaign = scenarios.Roots.First(scen => scen.Parent == null);
        {
            foreach (var act in campaign.Children)
            {
                foreach (var chapter in act.Children)
                {
                    if (IsGameScene(chapter))
                    {
                        ++gameChapters;
                        if(gameChapters == chapterNumber) //we have a match
                        {
                            scenario = chapter;
                            break;
                        }
                    }
                }
                if(scenario != null)
                {
                    break;
                }
            }
        }
        if(scenario == null)
        {
            throw new IndexOutOfRangeException(String.Format("{0} is not a valid chapter number. There are only {1} index-by-one chapters in the campaign.", chapterNumber, gameChapters));
        }

        return scenario;
    }


    /// <summary>
    /// Moves to the next sibling chapter. If that would step past the end of the act, the selection
    /// goes back to node and steps one before it instead.
    /// </summary>
    public void MoveToAdjacentScenario(ScenarioComponent node = null)
    {
        
        if(node != null)
        {
            this.Selected = node;
        }
            

        this.MoveToNext();

        if (this.Selected == null)
        {
            this.Selected = node;
            this.MoveToPrevious();
        }
        

    }

    void MoveToPrevious()
    {
        var idx = ChapterIndexForScenario(Selected) - 1;
        var act = Selected.Parent;
        var list = act.Children;

        // The first chapter stays selected instead of wrapping.
        if (idx < 0)
        {
            idx = 0;
        }

        Selected = list[idx];
    }

    void MoveToNext()
    {
        var idx = ChapterIndexForScenario(Selected) + 1;
        var act = Selected.Parent;
        var list = act.Children;

        // Stepping past the last chapter leaves no selection, which MoveToAdjacentScenario checks
        // for.
        if (idx == list.Count)
        {
            Selected = null;
        }
        else
        {
            Selected = list[idx];
        }
    }

    public ScenarioComponent GetNextChapterAfterSelected()
    {
        var idx = ChapterIndexForScenario(Selected) + 1;
        var act = Selected.Parent;
        var list = act.Children;

        // At the act's last chapter, the selection itself is returned instead of an out-of-range
        // index.
        if (idx > list.Count - 1)
        {
            return Selected;
        }

        return list[idx];
    }

    public bool ShouldViewSelectedCutscene()
    {
        // True until the current selection has been recorded as viewed.
        return lastViewedCutscene == null 
            || Selected != lastViewedCutscene;
    }

    public void SignalMissionCutsceneViewed(ScenarioComponent viewed)
    {
        // A null argument is ignored, so the previously viewed cutscene stays recorded.
        if(viewed != null)
        {
            lastViewedCutscene = viewed;
        }

    }
    public ScenarioChapterData ChapterDataForScenario(ScenarioComponent scenario)
    {
        var chapterData = new ScenarioChapterData();
        chapterData.chapterIndex = ChapterIndexForScenario(scenario);
        chapterData.actIndex = ActIndexForScenario(scenario);
        chapterData.campaignIndex = CampaignIndexForScenario(scenario);
        
        return chapterData;
    }

    void assertInitialized()
    {
        if (!Initialized)
        {
            throw new InvalidOperationException("Not Initialized.");
        }
    }

    public bool IsCampaignEndingCutscene(ScenarioComponent scenario)
    {
        var act = scenario.Parent.Children;
        // True when the scenario's act is the last act of its campaign. This needs the scenario,
        // its act and its campaign to exist, two parent levels in all.
        var lastActInCampaign = ActIndexForScenario(scenario) == scenario.Parent.Parent.Children.Count - 1;
        // Requires a ScenarioTypeData component and is true only for a movie that is the last
        // child of the campaign's final act.
        return scenario.GetOne<ScenarioTypeData>().IsMovieScene() && lastActInCampaign && ScenarioIndex(scenario) == act.Count - 1;
    }

    public static CampaignProvider Find()
    {                                
        return Finder.FindOrThrow<CampaignProvider>();
    }

    private solnerex.core.commands.Command blockingIntroCommand;

    public void SetAsBlockingIntroCommand(solnerex.core.commands.Command blockingCommand)
    {
        this.blockingIntroCommand = blockingCommand;
    }

    /// <summary>
    /// One-shot: returns the stored command and clears it, so a second call returns null.
    /// </summary>
    public solnerex.core.commands.Command GetBlockingIntroCommand()
    {
        var temp = this.blockingIntroCommand;
        this.blockingIntroCommand = null;
        return temp;
    }
}
}
