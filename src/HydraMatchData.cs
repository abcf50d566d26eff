using System;
using System.Collections.Generic;
using solnerex.core.data.composition;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;
using hydra.match;
using cardinal.match.data;
using cardinal.match.spectator.data;
using cardinal.src.emotes;
using cardinal.src.match.interaction;

/// <summary>
/// The running match's data, found in the scene like the other data providers. It hands the
/// match's HydraEntities to the scene as its EntitiesProvider.
/// </summary>
public class HydraMatchData : EntitiesProvider
{
    public new HydraEntities Entities
    {
        get { return (HydraEntities)base.Entities; }
    }

    public readonly MatchEndModel MatchEnd = new MatchEndModel();

    public GameID GameID { get; private set; }

    public AccountID Player1AccountID { get; private set; }

    public AccountID Player2AccountID { get; private set; }

    public GameOptions Options { get; private set; }

    public MulliganModel Mulligan { get; private set; }

    /// <summary>
    /// The two players whose ready the match waits on, e.g. through the mulligan.
    /// </summary>
    public WaitingOnPlayers Waiting { get; private set; }

    /// <summary>
    /// The arrows pointed at entities, which the doinker repository shows; cleared when the match ends.
    /// </summary>
    public readonly VersionedMap<EntityComponent, solnerex.core.eventTriggers.ArrowData> Doinkers = new VersionedMap<EntityComponent, solnerex.core.eventTriggers.ArrowData>();

    /// <summary>
    /// The local account, which is neither player while observing.
    /// </summary>
    public AccountID SelfAccountID { get; private set; }

    private ObserverModel observerModel;

    /// <summary>
    /// Built on first use, once the local account is known.
    /// </summary>
    public ObserverModel ObserverModel
    {
        get { return observerModel ?? (observerModel = new ObserverModel(Player1AccountID, Player2AccountID)); }
    }

    public readonly OpponentInteractionModel InteractionModel = new OpponentInteractionModel();

    /// <summary>
    /// The line is queued on the player's emote data; a player without one (or a blocked one) shows nothing.
    /// </summary>
    public void EnqueueEmote(AccountID player, AvatarLine line)
    {
        EntityComponent playerEntity = player == Player1AccountID ? Entities.Player1.Player : Entities.Player2.Player;
        EmoteData emotes;
        if (playerEntity != null && playerEntity.TryGetOne(out emotes))
        {
            emotes.Enqueue(line);
        }
    }

    /// <summary>
    /// The viewing account is Player1, the other account of the game state Player2; an observer,
    /// who is neither, views from the first account of the game state.
    /// </summary>
    public void Configure(SerializedGameState state, AccountID yourAccountID)
    {
        AccountID viewed = Array.IndexOf(state.PlayerAccounts, yourAccountID) < 0 ? state.PlayerAccounts[0] : yourAccountID;
        AccountID other = Array.Find(state.PlayerAccounts, a => a != viewed);
        GameID = state.GameID;
        Player1AccountID = viewed;
        Player2AccountID = other;
        SelfAccountID = yourAccountID;
        observerModel = null;
        Options = new GameOptions(state.GameOptions ?? new System.Collections.Generic.Dictionary<string, string>());
        Initialize(HydraEntities.Create(new[] { viewed, other }, state.Entities));
        HydraPlaymatData playmat;
        Entities.Playmat.TryGetOne(out playmat);
        Mulligan = new MulliganModel(playmat);
        Waiting = new WaitingOnPlayers(Entities.Player1.Player.EntityID, Entities.Player2.Player.EntityID);
        // The other player's emotes come as private chat of this game, delivered while the chat
        // belongs to it.
        Finder.FindOrThrow<solnerex.core.commands.CommandExecutor>().Execute(new cardinal.src.match.commands.MonitorAndDeliverEmotes(this));
    }

    public CardPresentArea PresentCenter { get { return presentArea(CardPresentArea.Area.Center); } }
    public CardPresentArea Player1PresentLeft { get { return presentArea(CardPresentArea.Area.Player1Left); } }
    public CardPresentArea Player1PresentRight { get { return presentArea(CardPresentArea.Area.Player1Right); } }
    public CardPresentArea Player2PresentLeft { get { return presentArea(CardPresentArea.Area.Player2Left); } }
    public CardPresentArea Player2PresentRight { get { return presentArea(CardPresentArea.Area.Player2Right); } }
    public CardPresentArea Player1MultiPresent { get { return presentArea(CardPresentArea.Area.Player1MultiPresent); } }
    public CardPresentArea Player2MultiPresent { get { return presentArea(CardPresentArea.Area.Player2MultiPresent); } }

    /// <summary>
    /// The playmat's present area of that kind in the scene.
    /// </summary>
    private static CardPresentArea presentArea(CardPresentArea.Area area)
    {
        return Array.Find(UnityEngine.Object.FindObjectsOfType<CardPresentArea>(), a => a.GetArea() == area);
    }

    /// <summary>
    /// The attacker and defender of each attack under way, which the combat arrows draw.
    /// </summary>
    public readonly AttackEffectsModel AttackEffects = new AttackEffectsModel();

    public class AttackEffectsModel
    {
        public readonly VersionedSet<KeyValuePair<DataComposition, DataComposition>> Pairs = new VersionedSet<KeyValuePair<DataComposition, DataComposition>>();
    }

    /// <summary>
    /// The icons of the two lanes, which register themselves by their playmat gem.
    /// </summary>
    public LanePieceIcon Lane1Icon { get; set; }

    public LanePieceIcon Lane2Icon { get; set; }

    /// <summary>
    /// The lane icon whose entity is that one, or null.
    /// </summary>
    public LanePieceIcon GetLaneIconForEntity(EntityID entityID)
    {
        foreach (LanePieceIcon icon in new[] { Lane1Icon, Lane2Icon })
        {
            if (icon != null && icon.Entity != null && icon.Entity.EntityID == entityID)
            {
                return icon;
            }
        }
        return null;
    }

    public static new HydraMatchData Find()
    {
        return Finder.FindOrThrow<HydraMatchData>();
    }

    public CardPresentArea PresentScreenCenter { get { return presentArea(CardPresentArea.Area.ScreenCenter); } }
}
