/*
 * Button handler that leaves the landing screen for a serialized scene by running a transition
 * coroutine as a command. If a LandingNavigationAuthority exists, a press transitions only while
 * the authority is not already leaving, and it is signalled first; without one every press
 * transitions. The transition fades if a fader exists, asks dialogs to close, waits one frame and
 * then yields the next command.
 */
using System.Collections;
using cardinal;
using cardinal.src.dialogs;
using cardinal.src.scenes.transitions.scenetransitions;
using solnerex;
using solnerex.core;
using solnerex.core.commands;
using UnityEngine;
using cardinal.src.landing;
using cardinal.src.ui;
using solnerex.core.events;

public class LandingButton : MonoBehaviour
{
    #region Events
    #endregion
    #region Variables
    [SerializeField] private SceneName scene = SceneName.MainMenu;

    /// <summary>
    /// Gets or sets the scene associated with the instance.
    /// </summary>
    public SceneName Scene
    {
        get { return scene; }
        set { scene = value; }
    }
    #endregion
    #region MonoBehaviour Lifecycle
    #endregion
    #region Interface
    public void LoadScene()
    {
        LandingNavigationAuthority authority;
        if (!Finder.TryFind(out authority))
        {
            CommandUtil.Execute(sceneTransition(Scene));
        }
        else if (!authority.Leaving)
        {
            authority.SignalLeaving();
            CommandUtil.Execute(sceneTransition(Scene));
        }
    }

    protected virtual IEnumerator sceneTransition(SceneName sceneToLoad)
    {
        LoadFadeUGUI fader;
        if (Finder.TryFind(out fader))
        {
            fader.Fade();
        }
        transform.DispatchEvent(new CloseDialogRequest());
        yield return null;
        // Reads the serialized scene field, not the argument; for Campaign with scenario (0,0,0)
        // not completed, the avatar pick flow is yielded instead of the scene change.
        if (scene == SceneName.Campaign && !Finder.FindOrThrow<cardinal.src.campaign.data.CampaignProvider>().ScenarioAtIndex(0,0,0).Completed)
        {
            yield return new cardinal.src.profile.messages.commands.OpeningAvatarPickFlow();
        }
        else
        {
            yield return new ChangeScene(sceneToLoad);
        }
    }
    #endregion
}
