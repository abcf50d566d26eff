/*
 * Holds the current match's identity, type and opponent details as a data provider. Each
 * ConfigureFor method goes through configure, which sets the game and type, clears the scenario
 * and opponent fields, resets HasResigned and marks the provider initialized; the caller then sets
 * the exit scene. EnteringMatch and ExpectingRejoin are not touched there, so they keep whatever
 * earlier code left.
 */
using System;
using cardinal;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.progression;
using hydra.enums;

public class MatchModel : DataProvider {
    #region Public Data
    /// <summary>
    /// A public field rather than a property, and configure does not reset it.
    /// </summary>
    public bool EnteringMatch;

    public GameID GameID {
        get;
        private set;
    }

    public ScenarioID ScenarioID {
        get;
        private set;
    }

    public SceneName ExitToScene {
        get; 
        set;
    }

    public MatchType MatchType {
        get;
        private set;
    }

    public ArchetypeID PvPOpponentAvatar {
        get;
        private set;
    }

    public LocalizableText PvPOpponentTitle {
        get;
        private set;
    }

    public String PvPOpponentName {
        get;
        private set;
    }

    public bool HasResigned {
        get; 
        set;
    }

    public bool ExpectingRejoin {
        get;
        set;
    }

    /// <summary>
    /// Any type not listed, SoloDraft included, falls to the default and counts as not offline.
    /// </summary>
    public bool IsOfflineMatch {
        get {
            switch(MatchType) {
                case MatchType.PassAndPlay:
                case MatchType.Solo:
                case MatchType.Tutorial:
                    return true;
                case MatchType.PBM:
                case MatchType.Friend:
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Solo, solo draft and tutorial matches are played against the AI.
    /// </summary>
    public bool IsAIMatch {
        get {
            return MatchType == MatchType.Solo || MatchType == MatchType.SoloDraft || MatchType == MatchType.Tutorial;
        }
    }

    #endregion // public data

    #region Configure

    /// <summary>
    /// Private, so every match type goes through a public ConfigureFor method; ExitToScene is set
    /// to Landing here and set again by each caller.
    /// </summary>
    void configure(GameID gameID, MatchType matchType) {
        GameID = gameID;
        MatchType = matchType;

        ScenarioID = null;
        ExitToScene = SceneName.Landing;
        PvPOpponentAvatar = null;
        PvPOpponentName = null;
        PvPOpponentTitle = null;
        Initialized = true;
        HasResigned = false;
    }

    public void ConfigureForSolo(GameID gameID) {
        configure(gameID, MatchType.Solo);
        ExitToScene = SceneName.Landing;
    }

    public void ConfigureForPBM(GameID gameID) {
        configure(gameID, MatchType.PBM);
        ExitToScene = SceneName.Landing;
    }

    public void ConfigureForFriend(GameID gameID) {
        configure(gameID, MatchType.Friend);
        ExitToScene = SceneName.Landing;
    }

    public void ConfigureForPassAndPlay(GameID gameID) {
        configure(gameID, MatchType.PassAndPlay);
        ExitToScene = SceneName.Landing;
    }

    public void ConfigureForTutorial(GameID gameID) {
        configure(gameID, MatchType.Tutorial);
        ExitToScene = SceneName.Landing;
    }
    #endregion // configure

    #region Find

    /// <summary>
    /// Static, so callers without a reference can reach the model through Finder.
    /// </summary>
    public static MatchModel Find() {
        return Finder.FindOrThrow<MatchModel>();
    }

    #endregion // find
}
