using hydra.match.messages;
using solnerex.core.account;
using solnerex.core.match;
using solnerex.core.match.messages;

/// <summary>
/// How the running match ended for the viewing player. Outcome stays null and Ready false until
/// the game's completion message is in.
/// </summary>
public class MatchEndModel : VersionedModel
{
    public enum Outcomes
    {
        Win,
        Loss,
        CRASH
    }

    public Outcomes? Outcome { get; private set; }

    public HydraGameCompleted GameCompletedNotification { get; private set; }

    public GameEnded GameEndedMessage { get; private set; }

    /// <summary>The results screen's reward batches, built from the completion message.</summary>
    public MatchRewardsModel Rewards { get; private set; }

    public bool GameEnded
    {
        get { return Outcome.HasValue; }
    }

    public bool Ready
    {
        get { return GameCompletedNotification != null; }
    }

    public void Ended(GameEnded message)
    {
        GameEndedMessage = message;
        markDirty();
    }

    /// <summary>
    /// The viewing account's entry in the results gives the outcome; an account missing from
    /// them, or a result that is no win or loss, counts as a crash.
    /// </summary>
    public void Completed(HydraGameCompleted message, AccountID viewer)
    {
        GameCompletedNotification = message;
        Rewards = new MatchRewardsModel(message);
        string result;
        GameResults parsed;
        if (message.GameResults != null && message.GameResults.TryGetValue(viewer, out result)
            && System.Enum.TryParse(result, true, out parsed) && (parsed == GameResults.Win || parsed == GameResults.Loss))
            Outcome = parsed == GameResults.Win ? Outcomes.Win : Outcomes.Loss;
        else
            Outcome = Outcomes.CRASH;
        markDirty();
    }
}
