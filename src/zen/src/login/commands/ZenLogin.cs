/*
 * Logs a user in by opening a throttled gateway connection, authenticating and initializing the
 * session. With forceDigest on, digest authentication is followed only by session initialization.
 * Otherwise platform authentication starts a longer chain that links session disconnects to
 * platform disconnects, checks the token and opens the social socket. That chain then runs
 * AccountSetup, fetches reconnectable games and refreshes the queue list. An error reaching OrElse
 * is kept for Status and turns auto-login off, and push-notification registration happens only
 * when no error was stored.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.networking;
using solnerex.core.networking.commands;
using solnerex.core.networking.wargServer;
using solnerex.core.platform.providers;
using solnerex.core.progression;
using solnerex.core.session;
using solnerex.core.settings.config;
using solnerex.core.settings.config.definitions;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;
using cardinal.match.data;
using cardinal.matchMaking;
using cardinal.src.login.commands;
using offlineChallenges;
using zen.attributes;
using zen.src.preferences;

namespace zen.src.login.commands
{
    public class ZenLogin : Command, IFailable
    {
        private string username;
        private string password;
        public string Screenname { get; private set; }
        public string ScreennameID { get; private set; }

        /// <summary>
        /// Starts as NONE, so Status reports success unless OrElse stores an error.
        /// </summary>
        ErrorInfo error = ErrorInfo.NONE;
        public ZenLogin(string username, string password)
        {

            this.username = username;
            this.password = password;
        }

        protected override IEnumerator execute()
        {

            // Host, port, SSL use and network logging all come from preferences read when the
            // command runs.
            ThrottledGatewayConnector client = new ThrottledGatewayConnector(Prefs.GatewayHostname.Get(), Prefs.GatewayPort.Get(), Prefs.GatewayUseSSL.Get(), "1.14.1.658", new SOLNEREXSystemInfo(), new WargSocketLogger(new BasicLoggerConfig(Prefs.NetworkLogging.Get())));
            yield return new Connect(client).ThenMaybe(e =>
                {
                    if (Prefs.forceDigest.Get())
                        return new platformCore.authentication.AuthenticateDigest(e.Session, username, password).ThenMaybe(() => Finder.FindOrThrow<SessionProvider>().Initialize(e.Session));

                    // After session initialization, this chain fails with code -1 and the message
                    // "Could not get token" when PlatformProvider.Token is not valid.
                    return
                    new solnerex.core.commands.AtomicAction(() =>
                        {
                            // The platform connection is dropped before authenticating again, and
                            // the validator always returns NONE, so this step itself never reports
                            // failure.
                            Finder.FindOrThrow<PlatformProvider>().Disconnect(true);
                        }).Validate(_ => ErrorInfo.NONE)
                    .ThenMaybe(
            new solnerex.platformCore.authentication.AuthenticatePlatform(e.Session, Prefs.PlatformAuthURL.Get() + "/account/v1/zen/auth", username, password)).ThenMaybe(
                    new AtomicAction(
                            () =>
                            {
                                // Registered before the session is initialized, so a later session
                                // disconnect also tears down the platform connection.
                                Finder.FindOrThrow<SessionProvider>().AddListener<SessionProvider.Disconnected>(_ =>
                                   {
                                       Finder.FindOrThrow<PlatformProvider>().Disconnect(true);
                                   });
                            })
                        )
                    .ThenMaybe(() => Finder.FindOrThrow<SessionProvider>().Initialize(e.Session))
                    .AndValidate(_ => !PlatformProvider.Token.IsValid() ? new ErrorInfo() { Code = -1, Exception = new Exception("Could not get token") } : ErrorInfo.NONE)
                    .ThenMaybe(new platformCore.authentication.ConnectPlatformSocket(Prefs.SocialService.Get(), "zen"))
                    .ThenMaybe(AccountSetup())
                    .ThenMaybe(() => CommandUtil.Execute(Finder.FindOrThrow<global::zen.src.menus.GameSelectMenu>().GetReconnectableGames()))
                    .ThenMaybe(() =>
                        {
                            PlayQueue playQueue = Finder.FindOrThrow<PlayQueue>();
                            playQueue.RefreshQueueList();
                        })
                    ;
                })
                .OrElse(e =>
                {
                    Debug.Log("THEW AN ERROR ON LOGIN: "+e);
                    this.error = e;
                    Prefs.RememberAutoLogin.Set(false);
                });

            if (this.error.Succeeded) {

				CommandUtil.Execute(new RegisterForGCMPushNotificationsCommand().OrHandleError(new solnerex.core.errorInfo.ErrorLogger ()));
            }
        }


        public ErrorInfo Status() { return error; }

        /// <summary>
        /// Waits for the account provider, then points offline challenges at the logged-in account.
        /// It then loads that account's challenge progress and screen name fields.
        /// </summary>
        private IEnumerator AccountSetup()
        {
            //all of this supposedly happens after login
            AccountProvider accountProvider = null;

            // Polls once per frame until an AccountProvider exists and reports Initialized, so the
            // account read below is populated.
            while (accountProvider == null || !accountProvider.Initialized)
            {
                accountProvider = AccountProvider.Find();
                yield return null;
            }

            AccountComponent account = accountProvider.Account;
            OfflineChallenges offlineChallenges = Finder.FindOrThrow<OfflineChallenges>();
            // The switch comes before LoadFromDictionary, so the loaded progress is tied to this
            // account.
            offlineChallenges.SwitchAccount(account.AccountID);

            Dictionary<int, int> challengeProgress = account.GetAttribute<Dictionary<int, int>>(ZenAttributes.ChallengeProgress).Value;
            Screenname = account.GetAttribute<string>(ZenAttributes.ScreenName).Value;
            ScreennameID = account.GetAttribute<string>(ZenAttributes.ScreenNameID).Value;

            // A null ChallengeProgress value is replaced by an empty dictionary, so loading starts
            // from no progress.
            if (challengeProgress == null)
            {
                challengeProgress = new Dictionary<int, int>();
            }

            //this is okay because this.Account is populated as soon as we have a valid AccountProvider
            offlineChallenges.LoadFromDictionary(challengeProgress);
            // Runs after loading, so syncing starts from the progress just read from the account.
            offlineChallenges.TryToSyncProgressWithServer();
        }
    }
}
