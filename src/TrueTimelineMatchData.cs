using System;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.localization;
using solnerex.core.match.messages;
using hydra.match;

/// <summary>
/// The match as the server last told it, ahead of what the animations show: selections, hints
/// and prompts read it. The viewing account is its Player1.
/// </summary>
public class TrueTimelineMatchData
{
    private readonly AccountID yourAccountID;

    public readonly LocalizedString Prompt = new LocalizedString();

    public TrueTimelineMatchData(AccountID yourAccountID)
    {
        this.yourAccountID = yourAccountID;
    }

    public HydraEntities Entities { get; private set; }

    public bool Initialized
    {
        get { return Entities != null; }
    }

    public void Configure(SerializedGameState state)
    {
        // The board game's state, where the scene holds its match data, has no card-game entities.
        if (Finder.TryFind<zen.match.ZenMatchData>() != null)
            return;
        AccountID other = Array.Find(state.PlayerAccounts, a => a != yourAccountID);
        Entities = HydraEntities.Create(new[] { yourAccountID, other }, state.Entities);
    }

    /// <summary>
    /// The running match's consumer holds it; throws when the scene has none.
    /// </summary>
    public static TrueTimelineMatchData Find()
    {
        return Finder.FindOrThrow<HydraMatchMessageConsumer>().SelectionModel;
    }

    public AccountID Player1
    {
        get { return yourAccountID; }
    }

    public AccountID ActivePlayer
    {
        get { return Entities.Playmat.GetOne<cardinal.match.data.PlaymatActivePlayer>().ActivePlayer; }
    }
}
