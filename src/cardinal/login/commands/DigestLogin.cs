/*
 * Logs in to a gateway server with digest credentials as a coroutine command. It ends any current
 * session, opens an asynchronous connection, and polls its state once per frame through a connect
 * phase and then an authenticate phase. Only when the connection reaches RUNNING does it hand the
 * connection's session to the session provider and run a data-loading command, waiting for that to
 * finish. Progress holds status text for a UI, and Error stays null unless a phase fails, so a
 * caller reads both once the command has ended.
 */
using System;
using System.Collections;
using solnerex.core;
using solnerex.core.collection;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.networking.wargServer;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication.digest;
using solnerex.core.wargServer.connectors;
using solnerex.core.account;
using solnerex.core.deck;
using solnerex.core.timers;
using hydra.commerce;
using solnerex.core.archetypes;
using solnerex.core.data.@async;
using solnerex.core.progression;
using solnerex.core.localization.service;
using solnerex.core.cheats;

namespace cardinal.login.commands
{

  public class DigestLogin : Command
  {

    /// <summary>
    /// The connection settings are captured in the constructor and only used when execute runs.
    /// </summary>
    readonly String username, password, hostname;

    readonly int    port;

    readonly Boolean useSSL;

    public String Progress { get; private set; }

    public String Error { get; private set; }

    public DigestLogin(String username, String password, String hostname, int port, Boolean useSSL)
    {

      this.username = username;

      this.password = password;

      this.hostname = hostname;

      this.port     = port;

      this.useSSL   = useSSL;

    }

    protected override IEnumerator execute()
    {

      SessionProvider session = DataProvider.Get<SessionProvider>();

      // The current session is ended before any connection attempt, so a failed login leaves no
      // earlier session active.
      session.Terminate();

      // Network logging for this connection follows the preference value as read when the command
      // starts.
      WargSocketLogger logger = new WargSocketLogger(new BasicLoggerConfig(cardinal.preferences.Prefs.NetworkLogging.Get()));

      GatewayConnector connector = new GatewayConnector(hostname, port, useSSL, "1.59.6.2593", new SOLNEREXSystemInfo(), logger);

      DigestCredentials credentials = new DigestCredentials
      {

        Username = username,

        Password = password,

      };

      DigestAuthenticator authenticator = new DigestAuthenticator();

      AsyncConnection connection = new AsyncConnection(connector);

      Boolean connecting = true;

      connection.StartConnect();

      Progress = "Connecting...";

      // Each pass reads the state again. Only FAILED and AUTHENTICATE end the loop, and any other
      // state waits one frame, so the loop keeps waiting while the connection stays in an
      // intermediate state.
      while (connecting)
      {

        AsyncConnection.State connectionState = connection.CurrentState;

        switch (connectionState)
        {

          case AsyncConnection.State.FAILED:

            connecting = false;

            Error = "Could not connect.";

            break;

          case AsyncConnection.State.AUTHENTICATE:

            connecting = false;

            break;

          default:

            yield return null;

            break;

        }

      }

      // After a FAILED connect this block is skipped, so the command ends with only the connection
      // error set.
      if (connection.CurrentState == AsyncConnection.State.AUTHENTICATE)
      {

        Progress = "Authenticating...";

        Boolean authenticating = true;

        connection.StartAuthenticating(authenticator, credentials);

        while (authenticating)
        {

          AsyncConnection.State authenticationState = connection.CurrentState;

          switch (authenticationState)
          {

            case AsyncConnection.State.FAILED:

              authenticating = false;

              Error = "Connection closed during authentication.";

              break;

            // Seeing AUTHENTICATE again after StartAuthenticating means authentication ended
            // without the connection moving to RUNNING. A failure reason takes precedence over an
            // error reason.
            case AsyncConnection.State.AUTHENTICATE:

              authenticating = false;

              if (connection.Session.Authentication != null && !connection.Session.Authentication.Succeeded)
              {

                if (connection.Session.Authentication.Failure != null)
                {

                  String reason = connection.Session.Authentication.Failure.Reason.DisplayText;

                  Error = String.Format("Authentication Failed.\n{0}", reason);

                }

                else if (connection.Session.Authentication.Error != null)
                {

                  String reason = connection.Session.Authentication.Error.Reason.DisplayText;

                  Error = String.Format("Authentication Error.\n{0}", reason);

                }

              }

              // This also covers the case where Authentication is null or reports success while
              // the connection is still not running.
              if (Error == null)
              {

                Error = "Unexpected Authentication response.";

              }

              break;

            case AsyncConnection.State.RUNNING:

              authenticating = false;

              break;

            default:

              yield return null;

              break;

          }

        }

        // Rejected or failed authentication leaves the state somewhere other than RUNNING, so
        // session setup and data loading happen only on success.
        if (connection.CurrentState == AsyncConnection.State.RUNNING)
        {

          CommandExecutor commander = Finder.FindOrThrow<CommandExecutor>();

          session.Initialize(connection.Session);

          Progress = "Authenticated!";

          Progress = "Loading Data (DEBUG)...";

          // Yielding the executor's result makes this command finish only after LoadAsyncData has
          // finished with the providers and registries passed to it.
          yield return commander.Execute(new LoadAsyncData(

            DataProvider.Get<Collection>(),
            Finder.FindOrThrow<Archetypes>(),
            Finder.FindOrThrow<Decks>(),
            Finder.FindOrThrow<Scenarios>(),
            Finder.FindOrThrow<Timers>(),
            DataProvider.Get<AccountProvider>(),
            AdventureProvider.Find(),
            SinglesCommerceProvider.Find(),
            Finder.FindOrThrow<AllCheatDefinitions>(),
            Finder.FindOrThrow<LocalizationProvider>()

          ));

          Progress = "Data Loaded!";

        }

      }

    }

  }

}
