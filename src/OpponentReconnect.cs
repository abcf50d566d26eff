/*
 * Shows the child object while the opponent's disconnect will make them lose, the local client is
 * not observing, and no game-ended or game-completed message has arrived.
 */
using cardinal.match.data;
using solnerex.core.data.providers;

using UnityEngine;

public class OpponentReconnect : VersionedSubscriber<PlayerDisconnectData>
{
    [SerializeField]
    private GameObject child;

    private HydraMatchData match;

    private void Awake()
    {
        child.SetActive(false);
    }

    protected override void start()
    {
        base.start();
        DataProvider.Get<HydraMatchData>(out match);
    }

    /// <summary>
    /// Adds the match-end version, so changes to the end-of-match state also trigger dirtyUpdate.
    /// </summary>
    protected override ulong version
    {
        get { return base.version + (match == null ? 0 : match.MatchEnd.Version); }
    }
    
    protected override void dirtyUpdate()
    {
        child.SetActive(!match.ObserverModel.IsObserving && model.DisconnectedPlayerWillLose && match.MatchEnd.GameEndedMessage == null && match.MatchEnd.GameCompletedNotification == null);
    }
}
