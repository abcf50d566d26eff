/*
 * Shows the matchmaking dialog for a request and holds back scene changes until it is done.
 * execute subscribes to the SceneChangeEndorser, opens the dialog through ShowDialog, then polls
 * once per frame. A close request or an inactive request closes the dialog, while a Found status
 * passes the opponent's name and avatar to the dialog data. After a found match it waits three
 * seconds for the reveal, then clears the scene block and unsubscribes. Handle is the endorser's
 * hook and yields until that block clears.
 */
using System;
using System.Collections;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.endorsement;
using solnerex.core.match;
using solnerex.core.matchmaking;
using solnerex.core.platform;
using solnerex.core.data.providers;

public class ShowMatchMakingDialog : Command, IRequestHandler<SceneChangeRequest>, IShowDialog
{
    /// <summary>
    /// Seconds to keep the opponent's avatar on screen before scene changes may go ahead.
    /// </summary>
    private const float waitOnSelectedOpponentAvatar = 3.000f;
    private readonly State request;
    private bool isPvP;
    private ShowDialog showDialog;
    private SceneChangeEndorser endorser;
    private bool blockScene;
    private bool closeRequested;

    public ShowMatchMakingDialog(State request, bool isPvP)
    {
        this.request = request;
        this.isPvP = isPvP;
    }

    protected override IEnumerator execute()
    {
        var dialogs = Finder.FindOrThrow<CommonDialogs>();
        var prefab = isPvP ? dialogs.MatchmakingPvP : dialogs.MatchmakingPvE;
        var data = MatchmakingDialog.Create(request, isPvP);
        endorser = Finder.FindOrThrow<SceneChangeEndorser>();
        endorser.Subscribe(this);
        // Set before the dialog opens, so a scene change requested during matchmaking waits in
        // Handle.
        blockScene = true;
        showDialog = new ShowDialog(prefab, data);
        CommandUtil.Execute(showDialog);
        AudioController.Play("ui_findingopponent");
        while (!showDialog.Completed)
        {
            if (closeRequested || !request.IsActive)
            {
                yield return null;
                log("Closing Dialog");
                showDialog.Close();
                break;
            }

            // A found match ends the loop without closing the dialog, so
            // the reveal stays on screen.
            if (request.Status == Statuses.Found)
            {
                log("Found Match");
                var matchData = DataProvider.Get<MatchModel>();
                // Passes the MatchModel's PvP opponent name and avatar ID to the dialog data,
                // which queues that avatar for the cycler to reveal.
                data.GetOne<MatchmakingDialogData>().FoundMatch(matchData.PvPOpponentName, matchData.PvPOpponentAvatar);
                break;
            }
            yield return null;       
        }

        log("Dialog Loop Ended");

        AudioController.Stop("ui_findingopponent");

        // Status is checked again here, so a request that is Found when the close branch runs
        // still gets the reveal wait.
        if(request.Status == Statuses.Found)
        {
            AudioController.Play("Button_2");
            yield return new WaitForSeconds(waitOnSelectedOpponentAvatar);
        }
        blockScene = false;
        // Unsubscribes only after blockScene is false, so a Handle coroutine that is already
        // waiting ends on its next frame.
        endorser.Unsubscribe(this);      
    }

    IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest request)
    {
        // The parameter hides the request field and is not read; the loop watches only blockScene.
        while (blockScene)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Reports Opening until execute has created the ShowDialog.
    /// </summary>
    public DialogState State => showDialog == null ? DialogState.Opening : showDialog.State;

    /// <summary>
    /// Only sets a flag; execute's loop closes the dialog on its next pass.
    /// </summary>
    public void Close()
    {
        log("CloseRequested");
        closeRequested = true;
    }

    private void log(string s)
    {
        Debug.LogFormat(":Matchmaking:{1:0.00}: {0}", s, Time.unscaledTime);
    }

    bool IShowDialog.Completed => base.Completed;

    bool IShowDialog.Started => base.Started;
}
