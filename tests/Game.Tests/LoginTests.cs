/*
 * Integration tests for login, registration forms, guest accounts, friends, chat, matchmaking and
 * the menu dialogs, run against local server processes started per test through
 * ServerLinkTests.launchServer. Most tests start a server with startServer, open sessions on it
 * with connector and connect, create or authenticate an account, then use run to drive each
 * command through PlayerLoop frames until it completes. The form tests use only the validated
 * fields kept in the instance's fields, and no server. The boot tests use Program,
 * ZenMenusTests.bootMenus or bootPlatform, and reset PlayerLoop before and after. Dispose kills
 * every server process that startServer recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using cardinal.narthex.commands;
using cardinal.src.account.creation;
using cardinal.src.foyer.commands;
using cardinal.src.login.commands;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.registration;
using solnerex.core.data;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.connectors;
using solnerex.core.wargServer.authentication.digest;
using solnerex.core.commands;
using solnerex.core.data.composition;
using UnityEngine;
using Xunit;
using zen.src.match.monobehaviours.renderers.dialogs;
using zen.src.menus;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one at a time, which these tests need because they share
    /// PlayerLoop, the scene's objects, the PLAYERPREFS_FILE variable and L.Localizer.
    /// </summary>
    [Collection("Engine")]
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// Each server process launched by startServer; Dispose kills and disposes them once the
        /// test ends.
        /// </summary>
        private readonly List<Process> servers = new List<Process>();

        private readonly ACUsername username = new ACUsername();
        /// <summary>
        /// Built from username in the constructor, so the password's validation can refer to the
        /// username field; PasswordRulesRefuse sets the username first for this reason.
        /// </summary>
        private readonly ACPassword password;
        private readonly ACEmail email = new ACEmail();
        /// <summary>
        /// Built from password in the constructor, so its validity depends on matching the
        /// password's current value.
        /// </summary>
        private readonly ACConfirmPassword confirmPassword;
        /// <summary>
        /// Holds the username, email, password and confirmation fields plus the confirm-email,
        /// security-answer and COPPA fields; fill and the register-form test walk
        /// validatedComponents, so every member must be set by fill.
        /// </summary>
        private readonly FormValidationGroup group;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from a reset PlayerLoop,
        /// a fresh set of form fields and a new "Managers" object.
        /// </summary>
        public LoginTests()
        {
            PlayerLoop.Reset();
            // The CommandExecutor is put in the scene before any test runs; run and the commands
            // it executes find it there, and the avatar-picker test looks it up with
            // Finder.FindOrThrow.
            new GameObject("Managers").AddComponent<CommandExecutor>();
            password = new ACPassword(username);
            confirmPassword = new ACConfirmPassword(password);
            // The registration form's validated fields, grouped as the guest-linking form groups them.
            group = new FormValidationGroup("AccountCreation", username, email, password,
                new ACConfirmEmail(email), confirmPassword, new ACSecurityAnswer(), new ACCoppaCompliant());
            new DataComposition(group);
            ReflectionTypeInitializer.Initialize();
        }

        /// <summary>
        /// xUnit calls this after each test: PlayerLoop is reset again, then each recorded server
        /// is killed if still running, waited for and disposed, so no port or process outlives the
        /// test.
        /// </summary>
        public void Dispose()
        {
            PlayerLoop.Reset();
            foreach (var server in servers)
            {
                // Kill(true) also ends the process's child processes; WaitForExit then makes sure
                // it is gone before its handle is disposed.
                if (!server.HasExited) server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        /// <summary>
        /// Waits for asynchronous validation and then reports the field's Valid flag.
        /// </summary>
        private bool valid(IValidatedData field)
        {
            // A field that is no ValidatedString makes the predicate true at once; a
            // ValidatedString is driven through frames until its State leaves Validating, bounded
            // by RunUntil's limit of 10. The result of RunUntil is ignored, so a field still
            // validating reports whatever Valid says at that point.
            PlayerLoop.RunUntil(() => !(field is ValidatedString) || ((ValidatedString)field).State != ValidatedString.States.Validating, 10);
            return field.Valid;
        }

        /// <summary>
        /// Sets every member of group in one call; the confirm-email field gets the same value as
        /// the email, so a well-formed mail always passes its confirmation here.
        /// </summary>
        private void fill(string name, string pass, string confirm, string mail, string answer, bool coppa)
        {
            username.SetValue(name);
            password.SetValue(pass);
            confirmPassword.SetValue(confirm);
            email.SetValue(mail);
            // The confirm-email, security-answer and COPPA fields are kept only inside group, so
            // they are found by type; Single throws if the group ever holds zero or two of a type.
            group.validatedComponents.OfType<ACConfirmEmail>().Single().SetValue(mail);
            group.validatedComponents.OfType<ACSecurityAnswer>().Single().SetValue(answer);
            group.validatedComponents.OfType<ACCoppaCompliant>().Single().SetValue(coppa);
        }

        [Fact]
        public void RegisterFormAcceptsAFullAccountAndRefusesEmptyOrMalformedFields()
        {
            fill("Rook_42", "Secret-99", "Secret-99", "rook@example.org", "blue door", true);
            // The type name is the assertion's message, so a failure shows which field refused the
            // full account.
            Assert.All(group.validatedComponents, field => Assert.True(valid(field), field.GetType().Name));

            // Every field gets a value that should fail: empty name, password and mail, a
            // confirmation "x" that does not match, the answer "abc", and COPPA false.
            fill("", "", "x", "", "abc", false);
            Assert.All(group.validatedComponents, field => Assert.False(valid(field), field.GetType().Name));
            // With an empty mail the email gives EMPTY as its reason, unlike the MALFORMED reason
            // a mail without a full domain gives below.
            Assert.Equal(ACEmail.InvalidReasons.EMPTY, email.InvalidReason);
        }

        [Theory]
        [InlineData("ab")]        // too short
        [InlineData("a..b")]      // a symbol twice in a row
        [InlineData("ro,ok")]     // commas are refused
        public void UsernameRulesRefuse(string name)
        {
            username.SetValue(name);
            Assert.False(valid(username));
        }

        [Theory]
        [InlineData("secret-99")]     // no upper case letter
        [InlineData("Secret-")]       // too short
        [InlineData("MyRook_42pass")] // holds the username
        public void PasswordRulesRefuse(string pass)
        {
            // The username is set first because the password field was built from it; the third
            // case expects a password holding "Rook_42" to be refused while the username is
            // "rook_42".
            username.SetValue("rook_42");
            password.SetValue(pass);
            Assert.False(valid(password));
        }

        [Fact]
        public void MalformedEmailGivesItsReasonAndConfirmationMustMatch()
        {
            // An address with no dot after the @ is refused, and the reason is MALFORMED, not
            // EMPTY.
            email.SetValue("rook@example");
            Assert.False(valid(email));
            Assert.Equal(ACEmail.InvalidReasons.MALFORMED, email.InvalidReason);

            username.SetValue("Rook_42");
            password.SetValue("Secret-99");
            // The confirmation differs from the password in its last digit only ("Secret-98"
            // against "Secret-99"), which is enough for refusal.
            confirmPassword.SetValue("Secret-98");
            Assert.False(valid(confirmPassword));
        }

        [Fact]
        public void ARefusedLoginFailsWithTheServersReason()
        {
            // A new server per test; gateway is reused for every session of this test, and each
            // connect call opens another session on it.
            var gateway = connector(startServer());
            var session = connect(gateway);
            // Digest login with an empty username must fail, and the session keeps the failure
            // whose reason ID is checked below.
            var digest = new DigestAuthenticate(session, new DigestCredentials { Username = "", Password = "secret" });
            run(digest);
            Assert.False(digest.Success);
            Assert.Equal("login.invalidCredentials", session.Authentication.Failure.Reason.ID);

            // A guest account with an empty device ID is asked for on a second session; the test
            // expects the command's status code to be 4300100.
            var guest = new CreateAnonymousAccount(connect(gateway), "");
            run(guest);
            Assert.Equal(4300100, guest.Status().Code);
        }

        [Fact]
        public void AForgottenDeviceNoLongerLogsInAndLogoutEndsTheSession()
        {
            var gateway = connector(startServer());
            // The guest account for "device-9" is created on one session, while the provider is
            // handed a second session, so the device can be forgotten through the provider's
            // session.
            run(new CreateAnonymousAccount(connect(gateway), "device-9"));
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            provider.Initialize(connect(gateway));

            // ForgetDeviceCommand needs no session argument; it is given the device ID and 10f,
            // and run waits for it to complete.
            var forget = new ForgetDeviceCommand("device-9", 10f);
            run(forget);
            // After forgetting, authenticating the same device on a third session succeeds but
            // brings no authentication, as the existing comment below explains.
            var device = new AuthenticateDevice(connect(gateway), "device-9");
            run(device);
            // An unknown device is no failure: no authentication means a first login on it.
            Assert.True(device.Status().Succeeded);
            Assert.Null(device.Authentication);

            // Logout on the provider clears its Session synchronously; the assertion runs without
            // a frame in between.
            provider.Logout();
            Assert.Null(provider.Session);
        }

        [Fact]
        public void AfterTheBootLogoutEndsTheSessionAndAnAskedQuitEndsTheProgram()
        {
            var gateway = connector(startServer());
            // The boot creates the program's first scene, so PlayerLoop is reset to drop anything
            // the constructor or other steps queued.
            PlayerLoop.Reset();
            var localizer = L.Localizer;
            try
            {
                Program.CreateFirstScene();
                // BootSteps holds tuples whose Item2 is a predicate; the boot counts as done when
                // every predicate returns true within RunUntil's limit of 600.
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600));
                var session = connect(gateway);
                run(new CreateAnonymousAccount(session, "device-o"));
                // The boot itself places the SessionProvider, so the test finds it instead of
                // adding one; the session it is given already has a guest account.
                var provider = Finder.FindOrThrow<SessionProvider>();
                provider.Initialize(session);

                // The UI's Logout command both clears the provider's session and makes the session
                // itself inactive.
                run(new cardinal.src.ui.commands.Logout());
                Assert.Null(provider.Session);
                Assert.False(session.Active);

                // ExitApplication only asks to quit; frames run until Application.isQuitting
                // becomes true.
                new ExitApplication().Execute();
                Assert.True(PlayerLoop.RunUntil(() => Application.isQuitting, 10));
            }
            finally
            {
                // The finally block runs even when an assertion fails: CancelQuit is called,
                // PlayerLoop is reset and L.Localizer is put back to its saved value, so the next
                // test in the collection does not start with this test's state.
                Application.CancelQuit();
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }

        [Fact]
        public void AQueuedGatewayConnectRetriesWithItsTicketAndGetsASession()
        {
            // The server is started with --throttle, and the test expects the first connect to it
            // to be queued.
            int port = startServer("--throttle");
            new GameObject("session").AddComponent<SessionProvider>();
            new GameObject("args").AddComponent<cardinal.src.login.CommandLineArgs>();

            // No ticket is passed (last argument null), so the server answers with a Throttle and
            // no session.
            var queued = new ConnectToGateway("127.0.0.1", port, false, "US", "device-q", null);
            run(queued);
            Assert.NotNull(queued.Throttle);
            Assert.Null(queued.Session);

            // The retry is the same connect with the Throttle's SessionID as its ticket; this time
            // a session is granted, and it offers the "Hydra" authentication type.
            var retry = new ConnectToGateway("127.0.0.1", port, false, "US", "device-q", queued.Throttle.SessionID);
            run(retry);
            Assert.True(retry.Status().Succeeded);
            Assert.Contains("Hydra", retry.Session.ValidAuthTypes);
        }

        [Fact]
        public void SignedLegalDocumentsLeaveTheQueueAndAreNotAskedForAgain()
        {
            var gateway = connector(startServer());
            // The guest for "device-l" is created before the boot, so the login inside the boot
            // authenticates an account that already exists.
            run(new CreateAnonymousAccount(connect(gateway), "device-l"));
            PlayerLoop.Reset();
            // bootMenus runs the steps once the menus are booted; null and 0 pass no server
            // process and no port, unlike bootPlatform.
            ZenMenusTests.bootMenus(platform =>
            {
                // The start's session and the document queue beside it.
                var provider = Finder.FindOrThrow<SessionProvider>();
                var queue = Finder.FindOrThrow<cardinal.src.login.LegalDocQueue>();

                // As the program does: authenticate (the device's guest), then hand the session to the provider.
                var session = connect(gateway);
                // CreateAnonymousAccount runs on the new session before the provider gets it, so
                // the provider receives an already authenticated session.
                run(new CreateAnonymousAccount(session, "device-l"));
                provider.Initialize(session);
                // The document queue fills from the server's answer on another thread;
                // Thread.Sleep(1) gives that thread time between frames until Initialized is set
                // or the limit of 3000 runs out.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return queue.Initialized; }, 3000));
                Assert.True(queue.HasUnsignedDoc);
                var eula = queue.GetNextDoc();
                Assert.Equal("EULA", eula.docType);

                // Signing removes the EULA from the unsigned queue at once, and its id, as a
                // string, joins SignedDocs.
                queue.Sign(eula, "device-l");
                Assert.False(queue.HasUnsignedDoc);
                Assert.Contains(eula.id.ToString(), queue.SignedDocs);

                // The next login's list no longer holds the signed document.
                session = connect(gateway);
                run(new CreateAnonymousAccount(session, "device-l"));
                provider.Initialize(session);
                // A second login on a new session makes the queue initialize again from the
                // server's list, which no longer holds the signed EULA.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return queue.Initialized; }, 3000));
                Assert.False(queue.HasUnsignedDoc);
            }, null, 0);
        }

        /// <summary>
        /// A NameLookup whose name is whatever Text holds, so the test can change the account's
        /// name between two resend clicks.
        /// </summary>
        private sealed class Name : NameLookup
        {
            public string Text;
            protected override string name() { return Text; }
        }

        [Fact]
        public void ResendingTheVerificationMailShowsWhetherTheServerKnowsTheAccount()
        {
            var gateway = connector(startServer());
            var session = connect(gateway);
            // "rook" logs in by digest; this account's username is the one the server knows for
            // the resend.
            var login = new DigestAuthenticate(session, new DigestCredentials { Username = "rook", Password = "secret" });
            run(login);
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            var accounts = new GameObject("account").AddComponent<AccountProvider>();
            // The HydraAccountProvider factory is set before WargAccountSource links the account
            // provider to the session provider, and both before Initialize, so the login's account
            // reaches accounts.Account.
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            new WargAccountSource(accounts, provider);
            provider.Initialize(session);
            // The name starts as the account's own username; it is added to the account so the
            // controller reads it from there.
            var name = new Name { Text = accounts.Account.Username };
            accounts.Account.Add(name);

            // The dialog's controller (internal), wired as its panel wires it.
            var type = typeof(SessionProvider).Assembly.GetType("cardinal.src.login.EmailVerificationController");
            // The controller type is internal, so it is fetched by name from SessionProvider's
            // assembly and added with the non-generic AddComponent.
            var controller = new GameObject("verify").AddComponent(type);
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // Three plain GameObjects are put into the controller's private fields by reflection:
            // index 0 is resendSuccess, 1 resendFailure and 2 spinner, the order in which they are
            // asserted.
            var marks = new[] { "resendSuccess", "resendFailure", "spinner" }.Select(field =>
            {
                var mark = new GameObject(field);
                type.GetField(field, flags).SetValue(controller, mark);
                return mark;
            }).ToArray();
            Action resend = () => type.GetMethod("Event_ResendClicked").Invoke(controller, null);
            // One frame runs after wiring and before the first click.
            PlayerLoop.Frame();

            resend();
            // The spinner going inactive marks the end of the request; only then is the success or
            // failure mark checked.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return !marks[2].activeSelf; }, 3000));
            Assert.True(marks[0].activeSelf);

            // With a name the server does not know, the same click ends with the failure mark
            // active instead.
            name.Text = "someone-else";
            resend();
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return !marks[2].activeSelf; }, 3000));
            Assert.True(marks[1].activeSelf);
        }

        [Fact]
        public void ANewPlayerConnectsThroughNarthexAndPlaysAsAGuestOfThatDevice()
        {
            // The server is started with --friends, which the social system needs to become active
            // in this test.
            int port = startServer("--friends");
            PlayerLoop.Reset();
            ZenMenusTests.bootMenus(platform =>
            {
                var provider = Finder.FindOrThrow<SessionProvider>();

                // NarthexConnect opens its own session from host, port, region and device ID, not
                // through connector and connect.
                var connection = new NarthexConnect("127.0.0.1", port, "US", "device-n");
                run(connection);
                Assert.True(connection.Status().Succeeded);
                // The new-player login hands the connection's session to the provider; the
                // provider's session must then hold a successful authentication.
                run(new NarthexNewPlayerLogin(provider, connection));
                Assert.True(provider.Session.Authentication.Succeeded);
                // The social system the start makes at login reads the guest's answer and starts
                // on the friends session granted with it.
                var social = Finder.FindOrThrow<cardinal.src.social.provider.ISocialProvider>();
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return social.IsActive(); }, 5000));

                // A separate connector and session prove the guest is bound to "device-n":
                // authenticating the device returns the same AccountID the Narthex login created.
                var device = new AuthenticateDevice(connect(connector(port)), "device-n");
                run(device);
                Assert.Equal(connection.Session.Authentication.Success.Account.AccountID, device.Authentication.Account.AccountID);
            }, null, 0);
        }

        [Fact]
        public void PrivateChatReachesTheFriendAndBothSidesKeepTheConversation()
        {
            var gateway = connector(startServer("--friends"));
            var friend = connect(gateway);
            // Both accounts are guests made before the boot; "friend" stays outside the booted
            // program and writes directly on its own session.
            run(new CreateAnonymousAccount(friend, "device-c1"));
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-c2"));
            PlayerLoop.Reset();
            ZenMenusTests.bootMenus(platform =>
            {
                // The conversations are kept by the start's chat provider, beside its session.
                var provider = Finder.FindOrThrow<SessionProvider>();
                var chat = Finder.FindOrThrow<solnerex.core.chat.provider.ChatProvider>();
                provider.Initialize(mine);
                // Messages are seen once the social system (the chat's endorser) is active.
                var social = Finder.FindOrThrow<cardinal.src.social.provider.ISocialProvider>();
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return social.IsActive(); }, 5000));
                var friendID = friend.Authentication.Success.Account.AccountID;

                // The friend writes a private chat addressed to the account ID of "mine"; the
                // history is keyed by the friend's ID, friendID.
                friend.Write(new solnerex.core.chat.messages.outgoing.PrivateChat(mine.Authentication.Success.Account.AccountID, "hello"));
                // The history fills once the message is read on the socket thread and handled in a
                // frame, hence the sleeps between frames.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return chat.GetPrivateMessageHistory(friendID).Any(); }, 3000));
                provider.Write(new solnerex.core.chat.messages.outgoing.PrivateChat(friendID, "hi back"));
                // An emote rides on private chat with a purpose: no line of the conversation.
                provider.Write(new solnerex.core.chat.messages.outgoing.PrivateChat(friendID, "Wave", "PLAYMAT_EMOTE"));
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return chat.GetPrivateMessageHistory(friendID).Count() == 2; }, 3000));
                // Once the history has two lines, a short sleep and one more frame give the emote
                // time to arrive, so the exact list below would show it had it been added as a
                // third line.
                Thread.Sleep(50);
                PlayerLoop.Frame();

                var lines = chat.GetPrivateMessageHistory(friendID).ToList();
                // The history keeps order of arrival: the friend's "hello" first, then the reply,
                // with each line's SenderID telling the two sides apart.
                Assert.Equal(new[] { "hello", "hi back" }, lines.Select(line => line.Message));
                Assert.Equal(friendID, lines[0].SenderID);
                Assert.Equal(mine.Authentication.Success.Account.AccountID, lines[1].SenderID);
            }, null, 0);
        }

        [Fact]
        public void AFriendComingOnlineIsAnnouncedAtEachSignInAndJoinsTheFriendsList()
        {
            // The notification, its label, animator and the injector's link to it are all built by
            // hand; private fields are set by reflection where the scene would wire them.
            new GameObject("social").AddComponent<cardinal.src.social.FriendsListsViewModel>();
            var alert = new GameObject("alert").AddComponent<cardinal.src.social.DisplaySocialNotification>();
            var label = new GameObject("label").AddComponent<UnityEngine.UI.Text>();
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            typeof(cardinal.src.social.DisplaySocialNotification).GetField("alertLabel", flags).SetValue(alert, label);
            typeof(cardinal.src.social.DisplaySocialNotification).GetField("animator", flags).SetValue(alert, new GameObject("a").AddComponent<Animator>());
            var pane = new GameObject("pane");
            pane.AddComponent<SubscriptionProvider>();
            var injector = pane.AddComponent<cardinal.src.social.SocialDataInjector>();
            typeof(cardinal.src.social.SocialDataInjector).GetField("displaySocialNotification", flags).SetValue(injector, alert);
            // One frame runs before the injector gets data.
            PlayerLoop.Frame();

            // rook starts Offline, so the later change to Online is a sign-in.
            var rook = new cardinal.src.social.data.Friend(new cardinal.account.BEAMID(Guid.NewGuid()), "rook", cardinal.src.social.data.Friend.FriendPresenceStatus.Offline);
            // The initial data: one friend, true, and empty lists for the other two arguments.
            injector.OnSocialDataInitialized(new List<cardinal.src.social.data.Friend> { rook }, true,
                new List<cardinal.src.social.data.Friend>(), new List<cardinal.src.social.data.FriendRequest>());
            var added = new cardinal.src.social.data.Friend(new cardinal.account.BEAMID(Guid.NewGuid()), "pawn");
            injector.OnFriendAdded(added);
            var friends = pane.GetComponent<SubscriptionProvider>().Data.GetOne<solnerex.core.data.list.ListData<cardinal.src.social.data.Friend>>().List;
            // The friends list in the pane's SubscriptionProvider holds the initial friend first
            // and the added one after, in that order.
            Assert.Equal(new[] { rook, added }, friends);

            // Offline to Online writes an announcement into the label.
            rook.CurrentPresenceStatus = cardinal.src.social.data.Friend.FriendPresenceStatus.Online;
            injector.OnFriendStatusChanged(rook);
            Assert.False(string.IsNullOrEmpty(label.text));

            // Idle is still online: no second alert.
            label.text = "";
            // The label is cleared and Event_DisplayFinished ends the shown alert, so a new alert
            // would again be visible as text in the label.
            alert.Event_DisplayFinished();
            rook.CurrentPresenceStatus = cardinal.src.social.data.Friend.FriendPresenceStatus.Idle;
            injector.OnFriendStatusChanged(rook);
            Assert.Equal("", label.text);

            // Offline and back again: the new sign-in is announced.
            rook.CurrentPresenceStatus = cardinal.src.social.data.Friend.FriendPresenceStatus.Offline;
            // Going Offline writes nothing; the following return to Online is announced again,
            // which the last assertion checks.
            injector.OnFriendStatusChanged(rook);
            rook.CurrentPresenceStatus = cardinal.src.social.data.Friend.FriendPresenceStatus.Online;
            injector.OnFriendStatusChanged(rook);
            Assert.False(string.IsNullOrEmpty(label.text));
        }

        [Fact]
        public void AFriendsChallengeIsAnsweredByAcceptingItAndBothFindTheGame()
        {
            // Two guests on one server: "challenger" writes directly on its session, "mine" is
            // given to the provider.
            var gateway = connector(startServer());
            var challenger = connect(gateway);
            run(new CreateAnonymousAccount(challenger, "device-f1"));
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-f2"));
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            provider.Initialize(mine);
            // The matchmaking source is built on the provider, which RequestMatch below uses to
            // send the acceptance.
            var source = new solnerex.core.matchmaking.WargMatchmakingSource(provider);
            solnerex.core.matchmaking.messages.incoming.MatchRequested challenge = null;
            // The listener is added before the challenge is sent and keeps the last MatchRequested
            // it sees; challenge stays null until one arrives.
            provider.AddListener<solnerex.core.matchmaking.messages.incoming.MatchRequested>(msg => challenge = msg);
            PlayerLoop.Frame();
            var challengerID = challenger.Authentication.Success.Account.AccountID;

            // The challenger asks for a match with the account of "mine", passing null and an
            // empty dictionary as the other arguments.
            challenger.Write(new solnerex.core.data.matchmaking.MatchmakingCommands.RequestMatchWithSpecificClient(
                mine.Authentication.Success.Account.AccountID, null, new Dictionary<string, string>()));
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return challenge != null; }, 3000));
            Assert.Equal(challengerID, challenge.OpponentID);

            // Accepting uses the challenge's Path and the challenger's ID; RequestMatch returns a
            // state object that the test polls.
            var state = source.RequestMatch(new solnerex.core.data.matchmaking.MatchmakingCommands.AcceptMatchWithSpecificClient(challenge.Path, challengerID, null));
            // The state reaching Found within 3000 and carrying a GameID shows the match was made.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return state.Status == solnerex.core.matchmaking.Statuses.Found; }, 3000));
            Assert.NotNull(state.GameID);
        }

        /// <summary>The program's Connect command against the stand-in; the session it granted.</summary>
        private WargSession connect(ThrottledGatewayConnector gateway)
        {
            // Each call runs a new Connect on the shared connector, so every call yields a
            // separate session from the same server.
            var connect = new Connect(gateway);
            run(connect);
            Assert.True(connect.Status().Succeeded);
            return connect.Session;
        }

        private static ThrottledGatewayConnector connector(int port)
        {
            // Every connection in these tests goes to the local address on the port that
            // startServer returned, with "test" and an empty dictionary as the remaining settings.
            return new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null);
        }

        [Fact]
        public void AnEmoteSentInAMatchReachesTheOpponentAsAPlaymatEmote()
        {
            var gateway = connector(startServer());
            var them = connect(gateway);
            run(new CreateAnonymousAccount(them, "device-e1"));
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-e2"));
            new GameObject("session").AddComponent<SessionProvider>().Initialize(mine);
            var me = mine.Authentication.Success.Account.AccountID;
            var opponent = them.Authentication.Success.Account.AccountID;
            // Finder.ClearCache is called after the session provider is added and before the match
            // data is added.
            Finder.ClearCache();
            // The game state lists the opponent first and this player second; the play mat holds
            // one player entity per account, each with its own play area, and Configure is told
            // that "me" is the local player.
            new GameObject("match").AddComponent<HydraMatchData>().Configure(new solnerex.core.match.messages.SerializedGameState
            {
                PlayerAccounts = new[] { opponent, me },
                Entities = entity("HydraPlayMat", null,
                    entity("HydraPlayerEntity", me, entity("HydraPlayArea", me)),
                    entity("HydraPlayerEntity", opponent, entity("HydraPlayArea", opponent)))
            }, me);

            // SendEmote is given only the emote; the recipient comes from the configured match
            // data.
            run(new SendEmote(hydra.enums.Emotes.GoodGame));

            solnerex.core.chat.messages.incoming.NotifyPrivateChat received = null;
            var clock = Stopwatch.StartNew();
            // The opponent's session is read each frame for up to 3000 ms; a message of any other
            // type makes the as-cast null, so it is dropped and the loop goes on.
            while (received == null && clock.ElapsedMilliseconds < 3000)
            {
                PlayerLoop.Frame();
                received = them.Read() as solnerex.core.chat.messages.incoming.NotifyPrivateChat;
                Thread.Sleep(1);
            }
            Assert.NotNull(received);
            // The emote arrives as a private chat whose message is the enum's name and whose
            // purpose is "PLAYMAT_EMOTE".
            Assert.Equal("GoodGame", received.Message);
            Assert.Equal("PLAYMAT_EMOTE", received.Purpose);
        }

        [Fact]
        public void AnExistingPlayerLogsInByNameAndPasswordAndAnEmptyPasswordIsRefused()
        {
            var gateway = connector(startServer());
            var session = connect(gateway);
            // A name-and-password login on a new session; on success the session's account carries
            // that username.
            var login = new WargBeamAuthenticate(session, "bishop", "secret", "device-b");
            run(login);
            Assert.True(login.Status().Succeeded);
            Assert.Equal("bishop", session.Authentication.Success.Account.Username);

            // The empty password gets its own session; the command fails, yet CredentialsFailed
            // stays false, so this failure is told apart from wrong credentials.
            var refused = new WargBeamAuthenticate(connect(gateway), "bishop", "", "device-b");
            run(refused);
            Assert.True(refused.Status().Failed);
            Assert.False(refused.CredentialsFailed);
        }

        [Fact]
        public void AFriendsProfileIsFetchedByTheirAccount()
        {
            var gateway = connector(startServer());
            var friend = connect(gateway);
            // "knight" logs in by digest only to have an account whose profile is fetched; the
            // command's result is not checked here.
            run(new DigestAuthenticate(friend, new DigestCredentials { Username = "knight", Password = "secret" }));
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-p"));
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            provider.Initialize(mine);
            // One frame runs after the provider gets its session and before GetProfile is
            // executed.
            PlayerLoop.Frame();

            // The friend's AccountID is wrapped in a BEAMID; the profile's AccountID must equal it
            // and its avatar must carry the friend's username.
            var friendID = new cardinal.account.BEAMID(friend.Authentication.Success.Account.AccountID);
            var getProfile = new cardinal.src.profile.messages.commands.GetProfile(friendID);
            run(getProfile);
            Assert.True(getProfile.Status().Succeeded);
            Assert.Equal(friendID, getProfile.Profile.AccountID);
            Assert.Equal("knight", getProfile.Profile.Avatar.Username.ID);
        }

        [Fact]
        public void ANewAccountGoesThroughTheAvatarPickerAndOnOnceThePickIsTaken()
        {
            // The managers outlive the scene change, as the boot keeps them.
            UnityEngine.Object.DontDestroyOnLoad(Finder.FindOrThrow<CommandExecutor>().gameObject);
            // sceneChangeServices prepares the services the scene change needs; the session
            // provider is also kept across loads below.
            CardinalTopLevelTests.sceneChangeServices();
            var gateway = connector(startServer());
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-p"));
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            // The provider must outlive the picker's scene load, like the CommandExecutor; the
            // account provider sits on the same object, so it is kept as well.
            UnityEngine.Object.DontDestroyOnLoad(provider.gameObject);
            var accounts = provider.gameObject.AddComponent<AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            new WargAccountSource(accounts, provider);
            provider.Initialize(mine);

            // The picker scene as it would load: its pick button below the scene's provider.
            SubscriptionProvider picker = null;
            // A sceneLoaded handler builds what the picker scene would hold: a
            // SubscriptionProvider with a Button child carrying SelectAvatarButtonController,
            // which is internal and so fetched by name from SessionProvider's assembly.
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> load = (scene, mode) =>
            {
                picker = new GameObject("picker").AddComponent<SubscriptionProvider>();
                var select = new GameObject("select").AddComponent<UnityEngine.UI.Button>();
                select.transform.SetParent(picker.transform);
                select.gameObject.AddComponent(typeof(SessionProvider).Assembly.GetType("SelectAvatarButtonController"));
            };
            // The handler is added before the command loads the scene, and removed once the picker
            // has data, so later scene loads do not build another picker.
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += load;
            var show = new cardinal.src.profile.messages.commands.ShowAvatarPickerCommand(true);
            show.Execute();
            // Shown means the scene loaded and the picker's provider received data, within
            // RunUntil's limit of 2000.
            bool shown = PlayerLoop.RunUntil(() => picker != null && picker.Data != null, 2000);
            Assert.True(shown);
            UnityEngine.SceneManagement.SceneManager.sceneLoaded -= load;
            // The command stays incomplete while the picker is open; it completes only after a
            // pick is taken.
            Assert.False(show.Completed);

            var picked = picker.Data.GetOne<SelectedAvatarData>();
            // The test passed true to the command, and the picker's data has ForcePick set.
            Assert.True(picked.ForcePick);
            PlayerLoop.Frame();
            // With no avatar picked yet the button is not interactable; it becomes interactable a
            // frame after an avatar is set.
            Assert.False(picker.GetComponentInChildren<UnityEngine.UI.Button>().interactable);
            // A new archetype component with a random ID and empty attributes serves as the pick.
            picked.Avatar = new solnerex.core.archetypes.ArchetypeComponent(new solnerex.core.archetypes.ArchetypeID(Guid.NewGuid()), new solnerex.core.attributes.MutableAttributes());
            PlayerLoop.Frame();
            Assert.True(picker.GetComponentInChildren<UnityEngine.UI.Button>().interactable);
            // Invoking onClick takes the pick; the command then completes with AvatarSelected
            // true.
            picker.GetComponentInChildren<UnityEngine.UI.Button>().onClick.Invoke();
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return show.Completed; }, 3000));
            Assert.True(show.AvatarSelected);
        }

        [Fact]
        public void AGuestLinksToANameAndPasswordAndTakesTheNameButAnEmptyPasswordIsRefused()
        {
            var mine = connect(connector(startServer()));
            run(new CreateAnonymousAccount(mine, "device-l"));
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            var accounts = provider.gameObject.AddComponent<AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            new WargAccountSource(accounts, provider);
            // The login's own answer (the documents to sign) is read before the link is asked for.
            bool docs = false;
            // The listener is added before Initialize, and frames run until the login's
            // RequiredLegalDocs message has been read, before any link is asked for.
            provider.AddListener<cardinal.login.messages.incoming.RequiredLegalDocs>(msg => docs = true);
            provider.Initialize(mine);
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return docs; }, 3000));

            // Linking to "knight" with an empty password fails and leaves AccountLinked null.
            var refused = new cardinal.src.login.anonymous.commands.LinkAccountFromAnonymous(false, "device-l", linkForm("knight", ""));
            run(refused);
            Assert.True(refused.Status().Failed);
            Assert.Null(refused.AccountLinked);

            // With a password the link succeeds, and the account provider's username switches from
            // the guest's to "knight".
            var link = new cardinal.src.login.anonymous.commands.LinkAccountFromAnonymous(false, "device-l", linkForm("knight", "secret"));
            run(link);
            Assert.True(link.Status().Succeeded);
            Assert.NotNull(link.AccountLinked);
            Assert.Equal("knight", accounts.Account.Username);
        }

        /// <summary>The linking form's login fields, as the guest's registration builds them.</summary>
        private static DataComposition linkForm(string name, string pass)
        {
            // The login group holds only the username and password data; PresignedLegalDocs sits
            // beside it in the same composition.
            return new DataComposition(
                new FormValidationGroup("Login", new cardinal.narthex.data.LoginUsernameData(name), new cardinal.narthex.data.LoginPasswordData(pass)),
                new cardinal.src.login.legaldocs.PresignedLegalDocs());
        }

        [Fact]
        public void AGuestAccountCountsAsAGuestUntilTheServerClearsTheFlag()
        {
            // No server: the account provider is initialized straight from a SerializableAccount
            // whose attributes mark it as a guest.
            var accounts = new GameObject("account").AddComponent<AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            var attributes = new solnerex.core.attributes.MutableAttributes();
            attributes.SetAttribute(hydra.attributes.HydraAttributes.GuestAccount.Factory(true));
            accounts.Initialize(new SerializableAccount { Username = "Guest1", AccountID = new AccountID(Guid.NewGuid()), Attributes = attributes });
            var guest = accounts.Account.GetOne<cardinal.src.account.AccountGuestData>();
            Assert.True(guest.IsGuest);
            // The version is read before the update so the test can show that clearing the flag
            // changes it.
            ulong before = guest.Version;

            // The link's account update, as the account-linking command waits for it.
            var linked = new solnerex.core.attributes.MutableAttributes();
            linked.SetAttribute(hydra.attributes.HydraAttributes.GuestAccount.Factory(false));
            // UpdateWith applies the attribute change to the existing account; the
            // AccountGuestData fetched before then reports IsGuest false and a new Version.
            accounts.Account.UpdateWith(linked);
            Assert.False(guest.IsGuest);
            Assert.NotEqual(before, guest.Version);
        }

        /// <summary>
        /// Builds one serialized entity with a new EntityID, the given owner and children; the
        /// entity name is the fixed prefix plus className. For example, entity("HydraPlayArea", me)
        /// gives a play area owned by "me", named "hand" and with no children.
        /// </summary>
        private static solnerex.core.match.messages.SerializedEntity entity(string className, AccountID owner, params solnerex.core.match.messages.SerializedEntity[] children)
        {
            var attributes = new solnerex.core.attributes.MutableAttributes(hydra.attributes.HydraAttributes.Definitions);
            // Only class names ending in "PlayArea" get a Name attribute, the localizable text
            // "hand".
            if (className.EndsWith("PlayArea"))
                attributes.SetAttribute(hydra.attributes.HydraAttributes.Name.Factory(new solnerex.core.localization.LocalizableText("hand")));
            return new solnerex.core.match.messages.SerializedEntity { EntityID = new solnerex.core.match.EntityID(Guid.NewGuid()), OwningPlayerID = owner, EntityName = "com.sylevia.hydra.rules.entities." + className, Attributes = attributes, Children = children };
        }

        [Fact]
        public void AWrongPasswordIsRefusedInTheLoginFormAndTheRightOneSignsInByTheScreenName()
        {
            // bootPlatform starts a --platform server and runs these steps with the platform's
            // address once the menus are up.
            bootPlatform(url =>
            {
                // The registration request is built from the platform's URL with the screen name
                // as its last argument; run only waits for completion and does not check the
                // result.
                run(new RegisterNewPlatformAccount(new RegistrationRequest(url, "phoenix", "", "dave@example.org", "secret1", "dave"), TextLocalization.Locale.en_US));

                // The wrong password brings the error dialog with this message; it must be
                // dismissed with Ok before the next login.
                Assert.Equal("Invalid username or password", login("dave@example.org", "secret2"));
                Finder.FindOrThrow<ErrorDialog>().Ok();
                // The right password returns null, meaning the game-select menu came back with no
                // error; the account and the nav bar then show the screen name given at
                // registration.
                Assert.Null(login("dave@example.org", "secret1"));
                Assert.Equal("dave", AccountProvider.Find().Account.Username);
                Assert.Equal("dave", text(Finder.FindOrThrow<GlobalNav>(), "username"));
            });
        }

        [Fact]
        public void TheOptionsAfterSignInShowTheFriendCodeAndAPasswordChangedThereSignsInAgainAfterALogout()
        {
            bootPlatform(url =>
            {
                // The form is found before the nav bar opens it, so the wait can compare the top
                // dialog with this instance.
                var form = Finder.FindOrThrow<LoginForm>();
                Finder.FindOrThrow<GlobalNav>().Login();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == form, 200));
                // The form clears its fields a frame after it is on top; the player types after that.
                PlayerLoop.RunUntil(() => false, 5);
                // The same form switches to new-account mode, and the fields are filled after the
                // wait above.
                form.ToNewAccountForm();
                // The email input gets the address, the username input the screen name, and both
                // password inputs "secret1".
                foreach (var field in new[] { "emailInput", "usernameInput", "passwordInput", "retypePasswordInput" })
                    input(form, field).text = field == "emailInput" ? "erin@example.org" : field == "usernameInput" ? "erin" : "secret1";
                // Registering ends in the error dialog, which must show and be dismissed before
                // the game-select menu is back on top.
                form.Register();
                var error = Finder.FindOrThrow<ErrorDialog>();
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return error.Visible; }, 5000));
                error.Ok();
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return DialogRenderer.Top.GetType().Name == "GameSelectMenu"; }, 5000));

                // The options menu only becomes the top dialog after a frame or more, hence the
                // RunUntil.
                Finder.FindOrThrow<GlobalNav>().OptionsMenu();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is OptionsMenuRenderer, 200));
                // The friend code: the screen name and its id, as the add-friend dialog accepts it.
                PlayerLoop.Frame();
                // The friend code is the screen name, a "+", then exactly four digits.
                Assert.Matches(@"^Your Friend Code: erin\+\d{4}$", text(DialogRenderer.Top, "username"));
                ((OptionsMenuRenderer)DialogRenderer.Top).ShowChangePassword();
                // The change-password dialog is found and waited for until it is on top before its
                // fields are filled.
                var change = Finder.FindOrThrow<ChangePasswordDialog>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == change, 200));
                // The old-password field gets "secret1" and both new-password fields get
                // "secret2".
                foreach (var field in new[] { "oldPassword", "password1", "password2" })
                    input(change, field).text = field == "oldPassword" ? "secret1" : "secret2";
                change.ChangePassword();
                // Success is reported through the same error dialog, with the success message in
                // its message field.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return error.Visible; }, 5000));
                Assert.Equal("Successfully Changed Your Password", text(error, "message"));
                error.Ok();

                // Logging out goes through a confirmation dialog; confirming it brings the
                // game-select menu back.
                Finder.FindOrThrow<GlobalNav>().LogOut();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is LogOutConfirmation, 200));
                ((LogOutConfirmation)DialogRenderer.Top).LogOut();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top.GetType().Name == "GameSelectMenu", 200));
                // After the change the old password is refused and the new one signs in; the
                // refusal's dialog is dismissed between the two tries.
                Assert.Equal("Invalid username or password", login("erin@example.org", "secret1"));
                error.Ok();
                Assert.Null(login("erin@example.org", "secret2"));
            });
        }

        [Fact]
        public void FeedbackSentFromTheOptionsIsKeptAndThanksThePlayerAnEmptyTextToo()
        {
            // No server is started; the feedback is only written to disk.
            PlayerLoop.Reset();
            ZenMenusTests.bootMenus(platform =>
            {
                var error = Finder.FindOrThrow<ErrorDialog>();
                var feedback = Finder.FindOrThrow<FeedBackDialog>();
                // The loop runs twice, once with text and once with an empty string, and the empty
                // text must be thanked and kept the same way.
                foreach (var said in new[] { "The tiles are hard to tell apart.", "" })
                {
                    Finder.FindOrThrow<GlobalNav>().OptionsMenu();
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is OptionsMenuRenderer, 200));
                    ((OptionsMenuRenderer)DialogRenderer.Top).OpenFeedback();
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == feedback, 200));
                    // The feedback's input field is private and reached through the input helper.
                    input(feedback, "input").text = said;
                    feedback.SendFeedback();
                    Assert.True(PlayerLoop.RunUntil(() => error.Visible, 200));
                    Assert.Equal("Thank you for the feedback.", text(error, "message"));
                    // After sending, the dialog's input is cleared.
                    Assert.Equal("", input(feedback, "input").text);

                    // The kept feedback: its subject, then the text with the device line after it.
                    var kept = File.ReadAllLines(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "feedback")).Max());
                    // The file read is the one with the lexically greatest path in the feedback
                    // folder. Its first line holds the sender, the third the text exactly as typed
                    // (empty in the second pass), and the fourth starts with the device line.
                    Assert.Contains("Feedback From: ", kept[0]);
                    Assert.Equal(said, kept[2]);
                    Assert.StartsWith(" On Model: ", kept[3]);
                    error.Ok();
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top.GetType().Name == "GameSelectMenu", 200));
                }
            }, null, 0);
        }

        /// <summary>
        /// The start's boot up to the game-select menu with the settings pointed at a server
        /// stand-in started with --platform, on a fresh preferences file, then the steps, given
        /// the platform's address.
        /// </summary>
        private void bootPlatform(Action<string> steps)
        {
            // The server is started before the boot; its process is servers.Last() when passed to
            // bootMenus below.
            int port = startServer("--platform");
            PlayerLoop.Reset();
            // The old value of PLAYERPREFS_FILE is saved, and the variable is pointed at a new
            // temp file with a random GUID name, so each boot starts with no saved preferences.
            var prefs = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
            try
            {
                // The steps receive the platform's address from bootMenus, which is given the
                // just-started process and its port.
                ZenMenusTests.bootMenus(steps, servers.Last(), port);
            }
            finally
            {
                // The saved value is restored in finally; when it was null, SetEnvironmentVariable
                // removes the variable again.
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
            }
        }

        /// <summary>Logs in from the nav bar's login form; null when signed in, else the error dialog's message.</summary>
        private static string login(string email, string pass)
        {
            // The nav bar opens the login form, and the form must be the top dialog before its
            // fields are typed into.
            Finder.FindOrThrow<GlobalNav>().Login();
            var form = Finder.FindOrThrow<LoginForm>();
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == form, 200));
            input(form, "emailInput").text = email;
            input(form, "passwordInput").text = pass;
            form.Login();
            // The error dialog is found before the login result is known, so the wait can check
            // its Visible flag.
            var error = Finder.FindOrThrow<ErrorDialog>();
            // Either outcome ends the wait: the game-select menu on top means signed in, a visible
            // error dialog means refused; neither within 5000 fails the assertion.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return DialogRenderer.Top.GetType().Name == "GameSelectMenu" || error.Visible; }, 5000));
            // The error's message is returned only when the dialog is visible, so callers get null
            // for a successful login.
            return error.Visible ? text(error, "message") : null;
        }

        /// <summary>
        /// Reads a private instance field by name from the dialog's runtime type; a missing field
        /// makes GetField return null and the call throw.
        /// </summary>
        private static UnityEngine.UI.InputField input(object dialog, string field)
        {
            return (UnityEngine.UI.InputField)dialog.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
        }

        private static string text(object dialog, string field)
        {
            // Like input, but reads a private Text field and returns its text.
            return ((UnityEngine.UI.Text)dialog.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).text;
        }

        /// <summary>Executes the command and runs frames, giving the socket threads time, until it ends.</summary>
        internal static void run(solnerex.core.commands.Command command)
        {
            // Execute starts the command; the loop then runs frames until it completes or 10
            // seconds pass.
            command.Execute();
            var clock = Stopwatch.StartNew();
            // The 1 ms sleep between frames lets the socket threads deliver answers that the next
            // frame handles.
            while (!command.Completed && clock.ElapsedMilliseconds < 10000)
            {
                PlayerLoop.Frame();
                Thread.Sleep(1);
            }
            // Only completion is asserted, not success; callers check Status when the outcome
            // matters.
            Assert.True(command.Completed);
        }

        /// <summary>Starts the server stand-in (built once by ServerLinkTests) on a free port.</summary>
        private int startServer(params string[] options)
        {
            int port;
            // launchServer returns the process and gives out its port; the process goes into
            // servers so Dispose kills it after the test.
            servers.Add(ServerLinkTests.launchServer(out port, options));
            return port;
        }


        [Fact]
        public void AfterTheBootTheSessionSetupFindsEveryProviderItLoads()
        {
            // PlayerLoop is reset before the boot and the saved L.Localizer is put back in
            // finally, as in the logout-and-quit test.
            PlayerLoop.Reset();
            var localizer = L.Localizer;
            try
            {
                Program.CreateFirstScene();

                // Unlike that test, the boot's completion is not asserted here. Each listed type
                // must then have an object in the scene, and a missing one fails with its type
                // name as the message.
                PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600);

                // What InitializeSessionData loads after login (ProductsProvider and the store
                // factory have no class of theirs in the build yet), and the LandingScene's goals.
                foreach (var type in new[] { typeof(solnerex.core.achievements.Achievements), typeof(solnerex.core.collection.Collection),
                    typeof(solnerex.core.archetypes.Archetypes), typeof(solnerex.core.deck.Decks), typeof(solnerex.core.progression.Scenarios),
                    typeof(solnerex.core.timers.Timers), typeof(AccountProvider), typeof(AdventureProvider), typeof(solnerex.core.commerce.WalletProvider),
                    typeof(hydra.commerce.SinglesCommerceProvider), typeof(cardinal.src.ranked.RankProvider), typeof(solnerex.core.switchboard.FeatureSwitchboard),
                    typeof(cardinal.src.personalProgression.data.LevelPerkScheduleProvider), typeof(solnerex.core.localization.service.LocalizationProvider),
                    typeof(cardinal.src.dailyGoals.QuestProvider), typeof(solnerex.core.notifications.Notifications), typeof(cardinal.src.commerce.CurrencyCapProvider),
                    typeof(solnerex.core.commerce.singles.SinglesProvider), typeof(cardinal.src.stories.Stories), typeof(cardinal.src.crossMarketing.PromoCodesProvider),
                    typeof(solnerex.core.asynctournament.AsyncTournamentsProvider), typeof(hydra.dailyGoals.DailyGoals) })
                    Assert.True(UnityEngine.Object.FindObjectOfType(type) != null, type.Name);
            }
            finally
            {
                // Reset after the test so the booted scene's objects do not reach later tests in
                // the collection.
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }
    }
}
