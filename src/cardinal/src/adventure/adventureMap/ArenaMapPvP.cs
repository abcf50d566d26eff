/*
 * Runs the PvP arena map for Conquest and Chaos: victory tokens, the opponent node, and the
 * matchmaking queue flow. UpdateMap builds a synthetic node, and clicking Play selects that node,
 * swaps the Play button for Cancel, locks the back and settings buttons, and starts a coroutine
 * that polls matchmaking until it reports Found or Error. Cancel reverses the UI and clears
 * playClicked, which ends that polling coroutine. On Error the screen cancels, marks matchmaking
 * as failed and returns to the main menu. On Found it plays a games-begin voiceover and flies the
 * player out. UpdateMap has to run before the first Play click, because it creates the node that
 * Play selects.
 */
using System.Collections;
using cardinal.adventure;
using cardinal.adventure.commands;
using cardinal.adventure.adventureMap;
using cardinal.preferences;
using cardinal.src.account;
using cardinal.src.rewards.rendering.stingers;
using cardinal.src.scenes.transitions;
using cardinal.src.scenes.transitions.scenetransitions;
using cardinal.src.versus.UI;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.ui.ugui;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.platform;
using solnerex.core.matchmaking;
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.adventure.adventureMap {
public class ArenaMapPvP : ArenaMapBase
{
    [SerializeField] private Button playButton;
    [SerializeField] private Button cancelButton;
    [SerializeField] private ArenaNodeBase pvpOpponentNode;
    [SerializeField] private ArenaNodeBase[] victoryTokens;
    [SerializeField] private PlatformDependentInstantiator queueTipsInstantiator;
    [SerializeField] private GameObject backButtonInstantiator;
    [SerializeField] private GameObject settingsButtonInstantiator;
    /// <summary>
    /// Set only on a matchmaking Error. Once set, SetPlayButton destroys the Play and Cancel
    /// buttons instead of toggling them.
    /// </summary>
    private bool matchmakingFailed;
    private GameObject queueTips;
    /// <summary>
    /// Recreated on every UpdateMap call with an index one past the last real map node.
    /// </summary>
    private AdventureNodeModel fakeMatchmakingNode;
    /// <summary>
    /// Shared with exitPlayerOnMatchFound. Clearing it in handleCancelClick makes that coroutine
    /// exit on its next frame.
    /// </summary>
    private bool playClicked;
    private PlayVoiceover playGameBeginsVO;
    private PlayVoiceover playEnterQueueVO;
    private Selectable _settingsButton;
    /// <summary>
    /// Resolved on first access and then cached. Unity's overloaded null check makes the lookup run
    /// again if the cached object has been destroyed.
    /// </summary>
    private Selectable settingsButton {
        get {
            if(_settingsButton == null) {
                _settingsButton = settingsButtonInstantiator.GetComponentInChildren<Selectable>();
            }
            return _settingsButton;
        }
    }
    private Selectable _backButton;
    private Selectable backButton {
        get {
            if(_backButton == null) {
                _backButton = backButtonInstantiator.GetComponentInChildren<Selectable>();
            }
            return _backButton;
        }
    }

    /// <summary>
    /// The order is fixed: player, then opponent, then the tokens. For example, three tokens give
    /// an array of length 5 with the tokens in slots 2 to 4.
    /// </summary>
    public override ArenaNodeBase[] AllNodes {
        get {
            var list = new ArenaNodeBase[2 + victoryTokens.Length];
            list[0] = player;
            list[1] = pvpOpponentNode;
            for(int i = 2; i < victoryTokens.Length + 2; i++) {
                list[i] = victoryTokens[i - 2];
            }
            return list;
        }
    }

    /// <summary>
    /// Cancel starts hidden. SetPlayButton fades it in only after Play is clicked.
    /// </summary>
    void Awake() {
        playButton.onClick.AddListener(handlePlayClick);
        cancelButton.onClick.AddListener(handleCancelClick);

        cancelButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Queue tips are created hidden and shown only while queued. The tip set is Chaos-specific in
    /// Chaos mode and the versus set in every other mode.
    /// </summary>
    void Start() {
        queueTips = queueTipsInstantiator.Instantiate();
        queueTips.SetActive(false);

        if(Finder.FindOrThrow<AdventureProvider>().SelectedMode == AdventureModes.Chaos) {
            queueTips.GetComponentInChildren<TipRotator>().TipType = TipRotator.QueueTipType.ChaosArena;
        }
        else {
            queueTips.GetComponentInChildren<TipRotator>().TipType = TipRotator.QueueTipType.VersusArena;
        }
    }

    /// <summary>
    /// A node index below victoryTokens.Length selects a token, which is activated and updated only
    /// when the node is Complete; incomplete tokens are left as they are. Every higher index maps
    /// to the opponent node. For example, with 3 tokens, a complete node 1 shows victoryTokens[1],
    /// and node 3 updates pvpOpponentNode. Only the opponent node can be returned as changed, and
    /// only when its index equals changedNodeIndex and it is Complete.
    /// </summary>
    public override ArenaNodeBase UpdateMap(AdventureMapModel mapModel, int changedNodeIndex) {
        ArenaNodeBase changedNode = null;
        foreach(AdventureNodeModel node in mapModel.Nodes) {
            int index = node.Index;

            ArenaNodeBase updateNode = null;
            if(index >= victoryTokens.Length) {
                updateNode = pvpOpponentNode;
                if(changedNodeIndex == index && node.State == AdventureNodeState.Complete) {
                    changedNode = pvpOpponentNode;
                }
            }
            else if(node.State == AdventureNodeState.Complete) {
                updateNode = victoryTokens[index];
                updateNode.gameObject.SetActive(true);
            }

            if(updateNode != null) {
                // Tokens are never equal to changedNode, so they are always updated with the
                // changed flag false.
                updateNode.UpdateNode(node, updateNode == changedNode);
            }
        }

        // The synthetic Conquest node is unplayed and indexed at Nodes.Count, so it never collides
        // with a real node index.
        fakeMatchmakingNode = new AdventureNodeModel(
            mapModel.Nodes.Count,
            AdventureNodeType.Conquest,
            AdventureNodeState.Unplayed,
            false,
            string.Empty,
            0,
            null,
            null,
            string.Empty,
            null,
            false
        );

        return changedNode;
    }

    /// <summary>
    /// The order of these steps matters: tips wait for the QUEUED status, playClicked must be set
    /// before the polling coroutine starts checking it, and back and settings stay locked until a
    /// cancel.
    /// </summary>
    protected override void handlePlayClick() {
        toggleQueueTips(true);
        playClicked = true;

        Finder.FindOrThrow<CommandExecutor>().Execute(new SelectAdventureNode(fakeMatchmakingNode));
        StartCoroutine(SetPlayButton(false));

        backButton.interactable = false;
        settingsButton.interactable = false;

        StartCoroutine(exitPlayerOnMatchFound());
        pvpOpponentNode.SetOpponentNumber(8);
        pvpOpponentNode.UpdateSelection(true);
    }

    /// <summary>
    /// The coroutine first waits for a matchmaking state to exist and then polls that same state
    /// object every frame. If Cancel clears playClicked, it exits without doing anything else.
    /// </summary>
    private IEnumerator exitPlayerOnMatchFound() {
        MatchmakingProvider matching = DataProvider.Get<MatchmakingProvider>();
        while(matching.Current == null) {
            yield return null;
        }

        var state = matching.Current;
        while(state.Status != solnerex.core.matchmaking.Statuses.Found && state.Status != solnerex.core.matchmaking.Statuses.Error) {
            yield return null;

            if(!playClicked)
                yield break;
        }

        // On Error, handleCancelClick resets the buttons and tips first. The failed flag is set
        // before the scene change, so a later SetPlayButton call destroys the buttons.
        if(state.Status == solnerex.core.matchmaking.Statuses.Error) {
            handleCancelClick();
            matchmakingFailed = true;

            yield return new ChangeScene(SceneName.MainMenu, true, true).Execute();
            yield break;
        }

        // On Found, a click shield goes up and the tips are hidden before the exit animation.
        Finder.FindOrThrow<SceneTransitionClickShield>().SetClickShieldStatus(true, false);

        toggleQueueTips(false);

        var adventureProvider = Finder.FindOrThrow<AdventureProvider>();
        AdventureModel currentDraft = adventureProvider.SelectedAdventure;
        // A draft counts as the first match only when it has no wins and no losses.
        var isFirstMatch = currentDraft.Wins == 0 && currentDraft.Losses == 0;

        string gameBeginsVOString;
        // In Chaos, the first-time voiceover plays once and its preference is then cleared.
        // Outside Chaos, a first match appends the rank suffix; for example, a Brawler PvP tier
        // gives "Games_Begin_Brawler".
        if(adventureProvider.SelectedMode == AdventureModes.Chaos) {
            if(Prefs.ShowFirstTimeChaosArenaVoiceover.Get()) {
                gameBeginsVOString = "Chaos_First_Chaos_Arena";
                Prefs.ShowFirstTimeChaosArenaVoiceover.Set(false);
            }
            else {
                gameBeginsVOString = "Chaos_Games_Begin";
            }
        }
        else {
            gameBeginsVOString = isFirstMatch ? "Games_Begin_" + getRankAudioSuffix() : "Games_Begin";
        }

        playGameBeginsVO = new PlayVoiceover(gameBeginsVOString);

        Finder.FindOrThrow<CommandExecutor>().Execute(playGameBeginsVO);

        pvpOpponentNode.Exit(true);
        player.SetOpponentNumber(9);
        player.UpdateSelection(true);
        player.Exit(true);
    }

    /// <summary>
    /// The matchmaking request is cancelled only while its status is QUEUED. In any other state
    /// only the UI is reset, and playClicked still ends the polling coroutine.
    /// </summary>
    private void handleCancelClick() {
        toggleQueueTips(false);

        playClicked = false;
        var matching = DataProvider.Get<MatchmakingProvider>();

        if(matching.Current != null && matching.Current.Status == solnerex.core.matchmaking.Statuses.QUEUED) {
            matching.CancelRequest();
            Finder.FindOrThrow<AdventureNodesHandleTransition>().stopPvpSearch();
        }

        StartCoroutine(SetPlayButton(true));

        backButton.interactable = true;
        settingsButton.interactable = true;

        pvpOpponentNode.SetOpponentNumber(8);
        pvpOpponentNode.UpdateSelection(false);
    }

    /// <summary>
    /// Passing active=true fades Cancel out and Play in, while active=false does the reverse and
    /// also plays the enter-queue voiceover, which is "Arena" or "Chaos_Arena". The null checks
    /// skip buttons that were already destroyed after a failed match.
    /// </summary>
    private IEnumerator SetPlayButton(bool active) {
        Button startButton = !active ? playButton : cancelButton;
        Button endButton = active ? playButton : cancelButton;

        if(!active) {
            string arenaKey = "Arena";
            if(Finder.FindOrThrow<AdventureProvider>().SelectedMode == AdventureModes.Chaos) {
                arenaKey = "Chaos_" + arenaKey;
            }
            playEnterQueueVO = new PlayVoiceover(arenaKey);
            Finder.FindOrThrow<CommandExecutor>().Execute(playEnterQueueVO);
        }

        if(startButton != null) {
            yield return startButton.gameObject.GetComponent<CanvasGroupFader>().FadeTo(0f);
            startButton.gameObject.SetActive(false);

            if(matchmakingFailed) {
                Destroy(startButton.gameObject);
            }
        }

        if(endButton != null) {
            if(matchmakingFailed) {
                Destroy(endButton.gameObject);
            }
            else {
                endButton.gameObject.SetActive(true);
                yield return endButton.gameObject.GetComponent<CanvasGroupFader>().FadeTo(1f);
            }
        }
    }

    /// <summary>
    /// The cast requires the player node to be an ArenaPlayerNode.
    /// </summary>
    public override IEnumerator AnimateRankUp() {
        yield return StartCoroutine(((ArenaPlayerNode)player).AnimateRankUp());
    }

    /// <summary>
    /// Maps the PvP tier to a voiceover suffix. A tier that has no case keeps the default
    /// "Pit_Dog".
    /// </summary>
    private string getRankAudioSuffix() {
        ArenaTierData data = Finder.FindOrThrow<AccountProvider>().Account.GetOne<ArenaTierData>();

        string rankText = "Pit_Dog";
        switch(data.PvPRank)
        {
            case ArenaTiers.Bloodletter:
                rankText = "Bloodletter";
            break;
            case ArenaTiers.Brawler:
                rankText = "Brawler";
            break;
            case ArenaTiers.Champion:
                rankText = "Champion";
            break;
            case ArenaTiers.Gladiator:
                rankText = "Gladiator";
            break;
            case ArenaTiers.GrandChampion:
                rankText = "Grand_Champion";
            break;
            case ArenaTiers.Hero:
                rankText = "Hero";
            break;
            case ArenaTiers.Myrmidon:
                rankText = "Myrmidon";
            break;
            case ArenaTiers.PitDog:
                rankText = "Pit_Dog";
            break;
            case ArenaTiers.Warrior:
                rankText = "Warrior";
            break;
        }

        return rankText;
    }

    /// <summary>
    /// Showing the tips waits until matchmaking reports QUEUED. Hiding them runs straight through,
    /// because a coroutine with no yield finishes inside StartCoroutine.
    /// </summary>
    private void toggleQueueTips(bool display) {
        StartCoroutine(waitForMatchEnteredThenShowTips(display));
    }

    private IEnumerator waitForMatchEnteredThenShowTips(bool display) {
        if(display) {
            MatchmakingProvider matchmaking = DataProvider.Get<MatchmakingProvider>();

            while(matchmaking.Current == null || matchmaking.Current.Status != solnerex.core.matchmaking.Statuses.QUEUED) {
                yield return null;
            }
        }

        queueTips.SetActive(display);
    }
}
}
