/*
 * Drives the foyer scene's startup as one Unity coroutine: it checks any launcher token, runs
 * LoginCommand, loads session data behind a progress-bar panel, and then either reconnects to a
 * running match or enters the game. Each stage is a command enumerated inside Start, so its yields
 * pass straight through to Unity and the next stage begins only when the previous one ends. The
 * serialized platform prefabs are exposed as FlatDialog properties so other code can open the
 * foyer's dialogs under PanelRoot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using solnerex.core;
using solnerex.core.commands;
using cardinal.src.login;
using core.src.platform;
using cardinal.src.dialogs;
using cardinal.src.util;
using solnerex.core.match;
using cardinal.src.login.commands;
using cardinal.login.commands;
using cardinal.src.commerce.commands;
using solnerex.core.data.composition;
using cardinal.src.ui.commands;
using cardinal.src.analytics;
using cardinal.src.foyer.commands;
using cardinal.src.commerce;

namespace cardinal.src.foyer
{
public class FoyerSceneControl : MonoBehaviour
{
  [SerializeField]
  RectTransform panelRoot;
  [SerializeField]
  GameObject spinner;
  [SerializeField]
  OnDemandPlatformPrefab loginOrCreatePrefab = default(OnDemandPlatformPrefab);
  [SerializeField]
  OnDemandPlatformPrefab accountCreatePrefab = default(OnDemandPlatformPrefab);
  [SerializeField]
  OnDemandPlatformPrefab loginFormPrefab = default(OnDemandPlatformPrefab);
  [SerializeField]
  OnDemandPlatformPrefab progressBarPrefab = default(OnDemandPlatformPrefab);
  [SerializeField]
  OnDemandPlatformPrefab legalDocs = default(OnDemandPlatformPrefab);

  public RectTransform PanelRoot
  {
    get
    {
      return panelRoot;
    }
  }

  /// <summary>
  /// Each prefab property asks its OnDemandPlatformPrefab for the FlatDialog on every access;
  /// nothing is cached here.
  /// </summary>
  public FlatDialog LoginOrCreatePrefab
  {
    get
    {
      return loginOrCreatePrefab.GetPrefab<FlatDialog>();
    }
  }

  public FlatDialog AccountCreatePrefab
  {
    get
    {
      return accountCreatePrefab.GetPrefab<FlatDialog>();
    }
  }

  public FlatDialog LoginFormPrefab
  {
    get
    {
      return loginFormPrefab.GetPrefab<FlatDialog>();
    }
  }

  public FlatDialog ProgressBarPrefab
  {
    get
    {
      return progressBarPrefab.GetPrefab<FlatDialog>();
    }
  }

  public FlatDialog LegalDocsPrefab
  {
    get
    {
      return legalDocs.GetPrefab<FlatDialog>();
    }
  }

  IEnumerator Start()
  {
    CardinalAnalytics.EnterFoyer();
    CommandLineArgs commandLine = Finder.FindOrThrow<CommandLineArgs>();
    // The token path is taken when the launcher is required for login, or when a valid token was
    // passed anyway; a missing token and an invalid one each get their own error text before the
    // exit.
    bool useCLToken = LoginUtil.RequireTALDENOLauncherForLogin() || commandLine.HasValidToken;
    if(useCLToken)
    {
      if (!commandLine.CommandLineContainsToken)
      {
        yield return ( new ShowError("login.authenticationError.title", "login.commandLineTokenMissing")
                                    .Then( new ExitApplication(true) ) ).Execute();
      }
      else if(!commandLine.HasValidToken)
      {
        yield return ( new ShowError("login.authenticationError.title", "login.commandLineTokenInvalid") 
                                    .Then( new ExitApplication(true) ) ).Execute();
      }
    }
    LoginCommand login = new LoginCommand();
    // LoginCommand is enumerated inline rather than executed, so its steps run inside this
    // coroutine and Succeeded is final once the loop ends.
    foreach (object step in login)
    {
      yield return step;
    }
    if (login.Succeeded)
    {
      // The spinner is hidden only on a successful login.
      spinner.SetActive(false);

      InitializeSessionData initialization = new InitializeSessionData();
      {
        ShowPanel progress = new ShowPanel(panelRoot, ProgressBarPrefab,
                                           new DataComposition(new ProgressData(initialization)));
        CommandUtil.Execute(progress);
        foreach (object step in initialization)
        {
          yield return step;
        }
        // The panel is closed after initialization, and the loop waits until closing completes so
        // that the error dialog or game entry never overlaps it.
        progress.Close();
        while (!progress.Completed)
          yield return null;
      }
      if (initialization.Succeeded)
      {
        ReconnectIfNeeded reconnect = new ReconnectIfNeeded();
        yield return reconnect.InterruptOnDisconnect().Execute();

        if (!reconnect.Reconnecting)
        {
          yield return new EnterGame().Execute();
        }
      }
      else
      {
        yield return ( new ShowError("login.authenticationError.title", initialization.Error)
                          .Then( new ExitApplication(true) ) ).Execute();
      }
    }
  }
}
}
