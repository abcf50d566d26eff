using hydra.match.messages;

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

    public bool GameEnded
    {
        get { return Outcome.HasValue; }
    }

    public bool Ready
    {
        get { return GameCompletedNotification != null; }
    }
}
