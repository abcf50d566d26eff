/*
 * Runs the social features end to end against server processes launched on a local port: kicking a
 * spectator, friend requests, blocking, the friends list's scrolled layout, invitations on the
 * platform, the friend game, and whether a ranked queue is kept across sign-ins. Each test builds
 * its Unity objects directly, drives the engine by pumping PlayerLoop frames, and waits on events
 * or message listeners with time limits. The run helper executes a command and pumps frames until
 * it completes, which lets asynchronous calls be written as straight-line steps. Server processes
 * go into servers so Dispose can end them. The helpers build on each other: guest connects and
 * makes an anonymous account, loginWithFriends adds a provider that waits for the friends session,
 * menus boots the menus against the last launched server, and invitedAnn builds the invitation
 * scenario on top of menus.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using cardinal.match.spectator.commands;
using cardinal.match.spectator.messages.incoming;
using cardinal.narthex.commands;
using cardinal.src.social;
using cardinal.src.match.commands;
using cardinal.src.match.spectator.messages.incoming;
using cardinal.src.social.data;
using cardinal.src.social.messages.incoming;
using cardinal.src.social.provider.taldeno;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.match;
using solnerex.core.match.messages;
using solnerex.core.session;
using solnerex.core.wargServer;
using cardinal.src.login.commands;
using solnerex.core.wargServer.connectors;
using solnerex.core.matchmaking.messages.outgoing;
using zen.src.menus;
using zen.src.menus.friendList;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket;
using InvitationEntry = solnerex.core.platform.websocket.incoming.InvitationEntry;
using RosterEntry = solnerex.core.platform.websocket.incoming.RosterEntry;
using solnerex.core.platform.websocket.outgoing;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one at a time, which these need because PlayerLoop,
    /// Finder and DialogRenderer hold static state that every test changes.
    /// </summary>
    [Collection("Engine")]
    public class SocialTests : IDisposable
    {
        /// <summary>
        /// Each launched server process is added here so that Dispose ends it even when an
        /// assertion fails partway through a test; menus points the boot at the last entry.
        /// </summary>
        private readonly List<Process> servers = new List<Process>();

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test and starts it
        /// from an empty object graph.
        /// </summary>
        public SocialTests()
        {
            // The loop and the finder cache are cleared first, so that objects left by an earlier
            // test are neither ticked nor found.
            PlayerLoop.Reset();
            Finder.ClearCache();
            // Commands run through this executor, including the ones started by run, so it has to
            // exist before any test step.
            new GameObject("Managers").AddComponent<CommandExecutor>();
            ReflectionTypeInitializer.Initialize();
        }

        /// <summary>
        /// Runs after each test, whether it passed or failed.
        /// </summary>
        public void Dispose()
        {
            PlayerLoop.Reset();
            foreach (var server in servers)
            {
                // Kill(true) ends the process together with its child processes. A process that
                // already exited is only waited for and disposed.
                if (!server.HasExited) server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        /// <summary>
        /// A test of this kind fails if either spectator's state is wrong: the kicked watcher must
        /// leave the observer list and the bystander must stay.
        /// </summary>
        [Fact]
        public void AKickedSpectatorLeavesThePlayersObserverList()
        {
            int port;
            // launchServer starts a server process and returns, through port, the port the gateway
            // connects to.
            servers.Add(ServerLinkTests.launchServer(out port));
            var gateway = new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null);
            var mine = connect(gateway);
            // The anonymous account gives the session an authenticated account, whose ID is the
            // local player below.
            run(new CreateAnonymousAccount(mine, "device-s1"));
            var me = mine.Authentication.Success.Account.AccountID;
            var session = new GameObject("session").AddComponent<SessionProvider>();
            session.Initialize(mine);
            var accounts = session.gameObject.AddComponent<AccountProvider>();
            // The account provider needs its factory before Initialize, because Initialize builds
            // the local account from the serialized one.
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new SerializableAccount { AccountID = me, Attributes = new MutableAttributes() });
            // The opponent is a fresh ID that never logs in; it only fills the second seat of the
            // game state.
            var opponent = new AccountID(Guid.NewGuid());
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            // The state's entity tree is a play mat whose children are one player entity for each
            // account. The last argument marks this client's account as the local player.
            match.Configure(new SerializedGameState { GameID = new GameID(Guid.NewGuid()), PlayerAccounts = new[] { opponent, me }, Entities = entity("HydraPlayMat", null,
                entity("HydraPlayerEntity", me), entity("HydraPlayerEntity", opponent)) }, me);
            var watcher = new HydraObserverInfo { AccountID = new AccountID(Guid.NewGuid()), Username = "squire" };
            var bystander = new HydraObserverInfo { AccountID = new AccountID(Guid.NewGuid()), Username = "page" };
            // Two observers are added so the result can show that only the kicked one is removed.
            match.ObserverModel.AddObservers(new[] { watcher, bystander });
            // The server's notice is handled by its message command, as the match plays it.
            StopBeingObservedBy notice = null;
            // The listener is registered before the kick, so the server's reply cannot arrive
            // before anything is waiting for it.
            session.AddListener<StopBeingObservedBy>(msg => notice = msg);

            // Removing a friend who watches kicks them the same way.
            run(new KickMatchObservers(match.ObserverModel.Observers[watcher.AccountID]));
            // Polls frames with a 1 ms sleep between them for up to 3000 ms, giving the socket
            // thread time to deliver the notice.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return notice != null; }, 3000));
            // The model changes only when the notice's command is run; receiving the message alone
            // does not update it.
            run(new StopBeingObservedByCommand(notice));

            Assert.False(match.ObserverModel.Observers.ContainsKey(watcher.AccountID));
            Assert.True(match.ObserverModel.Observers.ContainsKey(bystander.AccountID));
        }

        /// <summary>
        /// Two guests with friends sessions: one sends a request, the other accepts it, and the
        /// sender's list then shows the friend with the presence the friend set.
        /// </summary>
        [Fact]
        public void AnAcceptedFriendRequestListsTheFriendWithTheirPresence()
        {
            int port;
            // The --friends flag launches the server with the friends service, which grants the
            // friends sessions that loginWithFriends waits for.
            servers.Add(ServerLinkTests.launchServer(out port, "--friends"));
            string mySession, theirSession;
            var mine = loginWithFriends(port, "device-f1", out mySession);
            var theirs = loginWithFriends(port, "device-f2", out theirSession);
            string myID = mine.Authentication.Success.Account.AccountID.ToString(), theirID = theirs.Authentication.Success.Account.AccountID.ToString();
            int initialized = 0;
            // Both services use the URL taken from the first session's options; the session ID
            // passed in decides whose account each one acts for.
            var me = new TALDENOFriendsService(mine.Options["friendsURL"], mySession);
            var them = new TALDENOFriendsService(mine.Options["friendsURL"], theirSession);
            me.OnInitialized += (f, b, r) => initialized++;
            them.OnInitialized += (f, b, r) => initialized++;
            // Each service's OnInitialized adds one, so a count of 2 means both are ready before
            // any request is made.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return initialized == 2; }, 5000));

            run(me.InitiateFriendRequestByBUID(new cardinal.account.BEAMID(theirID)).AsCommand());
            cardinal.src.social.provider.taldeno.FriendRequest received = null;
            // The handler is attached before the update, because the update is what raises the
            // event for each pending request.
            them.OnReceivedFriendRequest += r => received = r;
            run(them.UpdateFriendRequests().AsCommand());
            Assert.Equal(myID, received.requester.buid);
            Friendship accepted = null;
            them.OnFriendAdded += (f, s) => accepted = f;
            // Accepting is asynchronous here, so the test waits for OnFriendAdded on the accepting
            // side rather than for a command.
            them.AcceptFriendRequestByAccountID(myID);
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return accepted != null; }, 5000));
            // The presence is set before the sender refreshes, so that the refreshed list already
            // carries it.
            run(them.SetPersonalStatus(UserPresenceStatus.online, "InStore").AsCommand());
            Friendship added = null;
            Status presence = null;
            // Both the friendship and its status are captured, because the presence arrives with
            // the added event rather than on the friendship.
            me.OnFriendAdded += (f, s) => { added = f; presence = s; };
            run(me.UpdateFriendsList().AsCommand());

            Assert.Equal(theirID, added.friend.buid);
            Assert.Equal(UserPresenceStatus.online, presence.PresenceStatus);
            Assert.Equal("InStore", presence.presence_id);
        }

        // A long friends list scrolled to its middle: the rows kept and the paddings that stand in
        // for the rest take the whole list's height, and the first row kept sits just below the
        // top padding, where the layout puts it.
        [Fact]
        public void AScrolledFriendsListKeepsTheWholeListsHeight()
        {
            // Builds the friends pane by hand, with the scroll monitor's private fields set by
            // reflection.
            new GameObject("watchdog").AddComponent<MemoryWatchdog>();
            var pane = new GameObject("pane");
            // The data is ten friends, all online; the pane's SubscriptionProvider holds them as a
            // DataComposition.
            pane.AddComponent<SubscriptionProvider>().Data = new solnerex.core.data.composition.DataComposition(new FriendsList(
                Enumerable.Range(0, 10).Select(i => new Friend(new cardinal.account.BEAMID(Guid.NewGuid()), "friend" + i, Friend.FriendPresenceStatus.Online))));
            var row = new GameObject("row");
            // Each row has a minimum height of 80, and the layout puts 10 between rows. For ten
            // rows the whole list is 10 × 80 + 9 × 10 = 890.
            row.AddComponent<UnityEngine.UI.LayoutElement>().minHeight = 80;
            var body = new GameObject("body").AddComponent<RectTransform>();
            var layout = body.gameObject.AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
            layout.spacing = 10;
            var scrollbar = new GameObject("scrollbar").AddComponent<UnityEngine.UI.Scrollbar>();
            // A scrollbar value of 0.5 puts the view halfway down the list, so rows are cut from
            // both ends and both paddings are used.
            scrollbar.value = 0.5f;
            var list = new GameObject("list");
            // The list is parented under the pane that carries the friends data.
            list.transform.SetParent(pane.transform);
            var monitor = list.AddComponent<FriendsListRenderUpdater>();
            var fields = new Dictionary<string, object> { { "linePrototype", row.AddComponent<SubscriptionProvider>() }, { "scrollbar", scrollbar },
                { "viewport", new GameObject("viewport").AddComponent<RectTransform>() }, { "body", body }, { "alert", new GameObject("alert").AddComponent<UnityEngine.UI.Image>() },
                { "documentLayoutGroup", layout }, { "toggle", new GameObject("toggle").AddComponent<UnityEngine.UI.Toggle>() }, { "spinner", new GameObject("spinner").AddComponent<CanvasGroup>() } };
            // The fields are looked up on the generic base type. Reflection with NonPublic does
            // not return a base class's private fields through the derived type.
            foreach (var field in fields)
                typeof(SocialPaneScrollMonitor<Friend, FriendsList>).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(monitor, field.Value);
            ((CanvasGroup)fields["spinner"]).alpha = 0f;
            // One frame lets the updater lay out the rows and paddings that are checked below.
            PlayerLoop.Frame();

            var rows = body.GetComponentsInChildren<SubscriptionProvider>();
            // Between 2 and 9 rows means some rows were kept but not all ten, so the list is
            // virtualized.
            Assert.InRange(rows.Length, 2, 9);
            // For example, with 4 rows kept they take 4 × 80 + 3 × 10 = 350, so the two paddings
            // must add up to 890 − 350 = 540.
            Assert.Equal(10 * 80 + 9 * 10, layout.padding.top + rows.Length * 80 + (rows.Length - 1) * 10 + layout.padding.bottom);
            // 40 is half of the 80 row height, so the first kept row's centre lies half a row
            // below the top padding, with y growing upward.
            Assert.Equal(-(layout.padding.top + 40f), rows[0].transform.localPosition.y);
        }

        /// <summary>
        /// One guest blocks the other; the blocked account must appear in the block list, and a
        /// friend request it sends afterwards must not reach the blocker.
        /// </summary>
        [Fact]
        public void ABlockedPlayerIsListedAsBlockedAndTheirFriendRequestIsDropped()
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port, "--friends"));
            string mySession, theirSession;
            var mine = loginWithFriends(port, "device-b1", out mySession);
            var theirs = loginWithFriends(port, "device-b2", out theirSession);
            string myID = mine.Authentication.Success.Account.AccountID.ToString(), theirID = theirs.Authentication.Success.Account.AccountID.ToString();
            int initialized = 0;
            var me = new TALDENOFriendsService(mine.Options["friendsURL"], mySession);
            var them = new TALDENOFriendsService(mine.Options["friendsURL"], theirSession);
            me.OnInitialized += (f, b, r) => initialized++;
            them.OnInitialized += (f, b, r) => initialized++;
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return initialized == 2; }, 5000));

            // The block is sent first, so the later friend request comes from an account that is
            // already blocked.
            run(me.BlockAccountByID(new cardinal.account.BEAMID(theirID)).AsCommand());
            Profile blocked = null;
            // The handler is attached before the update that raises it for each blocked user.
            me.OnBlockedUserAdded += u => blocked = u;
            run(me.UpdateBlockedList().AsCommand());
            Assert.Equal(theirID, blocked.buid);

            run(them.InitiateFriendRequestByBUID(new cardinal.account.BEAMID(myID)).AsCommand());
            cardinal.src.social.provider.taldeno.FriendRequest received = null;
            me.OnReceivedFriendRequest += r => received = r;
            run(me.UpdateFriendRequests().AsCommand());
            // A null result means the update raised no request event at all for the blocked
            // sender.
            Assert.Null(received);
        }

        /// <summary>
        /// The full boot and login path builds the social provider, which then searches for, adds
        /// and removes the other guest as a friend.
        /// </summary>
        [Fact]
        public void AfterLoginThePlayerFindsAnotherAddsThemAndRemovesTheFriend()
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port, "--friends"));
            string theirSession;
            // This guest logs in before the boot, so its SessionProvider is the only one that
            // FindObjectOfType can return here.
            var theirs = loginWithFriends(port, "device-r2", out theirSession);
            // Their session stays open on its own object, out of the way of the boot's; the
            // managers outlive the scene changes, as the boot keeps them.
            var theirProvider = UnityEngine.Object.FindObjectOfType<SessionProvider>().gameObject;
            UnityEngine.Object.DontDestroyOnLoad(theirProvider);
            theirProvider.SetActive(false);
            // The command executor has to survive the boot's scene changes, because run and the
            // login commands depend on it.
            UnityEngine.Object.DontDestroyOnLoad(Finder.FindOrThrow<CommandExecutor>().gameObject);
            // Clearing the cache makes later lookups find the objects the boot creates, not ones
            // cached before it.
            Finder.ClearCache();
            var them = new TALDENOFriendsService(theirs.Options["friendsURL"], theirSession);
            // The localizer is saved here because the boot may replace it; the finally block puts
            // it back for the tests that follow.
            var localizer = L.Localizer;
            try
            {
                Program.CreateFirstScene();
                // Each boot step is a pair of a name and a completion check. If a step does not
                // finish, the assertion message names the first unfinished one.
                Assert.True(PlayerLoop.RunUntil(() => Program.BootSteps.All(step => step.Item2()), 600), Program.BootSteps.FirstOrDefault(step => !step.Item2())?.Item1);
                // An existing player's login, as the login's own steps take it.
                var connection = new NarthexConnect("127.0.0.1", port, "US", "device-r1");
                run(connection);
                // Logs in with username and password on the new connection's session, as the login
                // menu does.
                var login = new cardinal.src.foyer.commands.WargBeamAuthenticate(connection.Session, "rook", "secret", connection.DeviceID);
                run(login);
                // The provider the boot made only starts using the session once it is initialized
                // with it.
                Finder.FindOrThrow<SessionProvider>().Initialize(connection.Session);

                // The login made the social system, which starts on the friends session granted.
                var social = Finder.FindOrThrow<cardinal.src.social.provider.ISocialProvider>();
                // The provider reports itself active once it has started on the granted friends
                // session.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return social.IsActive(); }, 5000));
                IList<Friend> found = null;
                // Searching by the other guest's username has to return exactly that one account.
                run(social.SearchForUsers(theirs.Authentication.Success.Account.Username, users => found = users, error => { }).AsCommand());
                var other = Assert.Single(found);
                Assert.Equal(theirs.Authentication.Success.Account.AccountID.ToString(), other.AccountID.ToString());

                bool sent = false;
                social.InitiateFriendRequest(other.AccountID, () => sent = true);
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return sent; }, 3000));
                // The other guest accepts through its own service, outside the booted program.
                them.AcceptFriendRequestByAccountID(connection.Session.Authentication.Success.Account.AccountID.ToString());
                Friend added = null, removed = null;
                social.OnFriendAdded += friend => added = friend;
                social.OnFriendRemoved += friend => removed = friend;
                // Each poll that still has no friend calls UpdateAllData again, because the
                // acceptance only shows up after a refresh.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); if (added == null) social.UpdateAllData(); return added != null; }, 3000));

                // The friend who comes online is listed online, with what they are doing, though
                // nothing listens for the provider's status changes (the program's friends list
                // does not).
                Assert.Equal(Friend.FriendPresenceStatus.Offline, added.CurrentPresenceStatus);
                run(them.SetPersonalStatus(UserPresenceStatus.online, "InStore").AsCommand());
                // The presence is only seen after a refresh, so every poll calls UpdateAllData
                // until the friend shows as online.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); social.UpdateAllData(); return added.CurrentPresenceStatus == Friend.FriendPresenceStatus.Online; }, 3000));
                // The presence ID InStore set above comes back as the matching RichStatus on the
                // single friend.
                Assert.Equal(RichStatus.InStore, social.CurrentFriends.Single().CurrentRichStatus);

                // Unfriend reports back only through OnFriendRemoved, so the test waits for that
                // event before checking the list.
                social.Unfriend(added);
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return removed != null; }, 3000));
                Assert.Empty(social.CurrentFriends);
            }
            finally
            {
                // Runs even after a failed assertion, so a half-run boot does not leak its loop or
                // its localizer into other tests.
                PlayerLoop.Reset();
                L.Localizer = localizer;
            }
        }

        // Bob, signed in on the platform, invites Ann by her friend code. Ann, signed in from the
        // nav bar's friends, finds the invitation in her friends list, her friend game offering
        // nobody and the AI, and accepts it: each then lists the other, online, by friend code, her
        // friends list shows his screen name, and the friend game offers Bob too, by his friend
        // code. Ann puts Bob in a seat of the friend game and challenges him: both list the game.
        [Fact]
        public void AnInvitationByFriendCodeAcceptedMakesFriendsWhoListTheGameOfAChallenge()
        {
            // Ann's code: her screen name and the id of the platform's first made account.
            invitedAnn("ann+1001", (port, provider, bob) =>
            {
                // Before accepting, every seat offers only the Unassigned and AI rows.
                var seats = friendGame(FriendGameMenuItem.SelectionType.Unassigned, FriendGameMenuItem.SelectionType.AI);
                DialogRenderer.Top.Goto<FriendListMenu>();
                Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is FriendListMenu, 200));
                Finder.FindOrThrow<FriendListMenuItem>().AcceptInvite();
                // The friendship has to be seen from both sides: the inviter's socket gets a
                // roster entry showing the invitee online, and the invitee's provider lists the
                // inviter online.
                Assert.True(ServerLinkTests.waitFor(() => bob.OfType<RosterEntry>().Any(f => f.Username == "ann+1001" && f.Online) && provider.Friends.All.Any(f => f.Username == "bob+1002" && f.Online)));
                Assert.Empty(provider.Invitations.All);
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // The label shows the screen name given at registration, not the username used on
                // the platform.
                Assert.Equal("bob", ((UnityEngine.UI.Text)typeof(FriendListMenuItem).GetField("nameLabel", flags).GetValue(Finder.FindOrThrow<FriendListMenuItem>())).text);

                // After the friendship, every seat also offers the friend, between the Unassigned
                // and AI rows.
                friendGame(FriendGameMenuItem.SelectionType.Unassigned, FriendGameMenuItem.SelectionType.Friend, FriendGameMenuItem.SelectionType.AI);
                // The first seat scrolled to Bob: his row at its centre.
                var bobsRow = seats[0].content.GetComponentsInChildren<FriendGameMenuItem>().Single(row => row.type == FriendGameMenuItem.SelectionType.Friend);
                Assert.Equal("bob+1002", ((UnityEngine.UI.Text)typeof(FriendGameMenuItem).GetField("nameLabel", flags).GetValue(bobsRow)).text);
                // Moving the content and then placing the row at the seat's own position puts the
                // friend's row at the seat's centre, which the menu reads as the chosen row.
                seats[0].content.position = Vector3.up;
                bobsRow.transform.position = seats[0].transform.position;
                ((FriendGameMenu)DialogRenderer.Top).SendChallenge();
                // Lists the games open to the invitee's session, which now include the challenge.
                var mine = new zen.src.matchMaking.commands.GetReconnectableGames();
                run(mine);
                // The inviter gets a separate session and provider, and the listener is added
                // before Initialize so that the reply is not missed.
                var bobsGames = new GameObject("session").AddComponent<SessionProvider>();
                zen.src.matchMaking.messages.PlayerInGames listed = null;
                bobsGames.AddListener<zen.src.matchMaking.messages.PlayerInGames>(games => listed = games);
                var bobsSession = connect(new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null));
                // Signs the inviter in on the game server with his platform account.
                run(new cardinal.src.foyer.commands.WargBeamAuthenticate(bobsSession, "bob@example.org", "secret2", "device-c2"));
                bobsGames.Initialize(bobsSession);
                // Asks the server for the inviter's games; the reply arrives as the PlayerInGames
                // message caught above.
                bobsGames.WriteSimpleMessage("GetPBMGames");
                Assert.True(ServerLinkTests.waitFor(() => listed != null));
                // Both sides list the same game, and its players are the two screen names in seat
                // order.
                Assert.Equal(mine.Games.Single().gameID, listed.games.Single().gameID);
                Assert.Equal(new[] { "ann", "bob" }, mine.Games.Single().names.Select(n => n.username));
            });
        }

        // Bob invites Ann, who declines it from her friends list: Bob hears of it once. From the
        // list's add-friend dialog, an e-mail no account has is reported as not found, and Bob's
        // reaches him.
        [Fact]
        public void ADeclineIsSentOnceAndAnUnknownEmailIsReportedAsNotFound()
        {
            invitedAnn("ann@example.org", (port, provider, bob) =>
            {
                // Declines through the same row that shows the invitation.
                Finder.FindOrThrow<FriendListMenuItem>().DeclineInvite();
                // The invitation has to disappear and the friends list has to be back on top
                // before the add-friend steps begin.
                Assert.True(ServerLinkTests.waitFor(() => !provider.Invitations.All.Any() && DialogRenderer.Top is FriendListMenu));

                Finder.FindOrThrow<FriendListMenu>().AddFriend();
                var dialog = Finder.FindOrThrow<AddFriendDialog>();
                Assert.True(PlayerLoop.RunUntil(() => dialog.Visible, 200));
                var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // The dialog's input field is private, so it is reached by reflection and filled
                // as a player would type.
                var name = (UnityEngine.UI.InputField)typeof(AddFriendDialog).GetField("emailOrScreenname", flags).GetValue(dialog);
                // No registered account has this address, so the server reports the invitation as
                // not found.
                name.text = "erin@example.org";
                dialog.AddFriend();
                var error = Finder.FindOrThrow<ErrorDialog>();
                Assert.True(ServerLinkTests.waitFor(() => error.Visible));
                // The error dialog's text combines a fixed prefix with the server's reason.
                Assert.Equal("Error sending friend invitation: Account Not Found", ((UnityEngine.UI.Text)typeof(ErrorDialog).GetField("message", flags).GetValue(error)).text);
                // The error has to be dismissed before the dialog can send again.
                error.Ok();
                name.text = "bob@example.org";
                dialog.AddFriend();
                // This time the invitation goes through: the sent dialog shows, and the inviter's
                // socket receives an invitation from the invitee's platform name.
                Assert.True(ServerLinkTests.waitFor(() => DialogRenderer.Top is InvitationSentDialog && bob.OfType<InvitationEntry>().Any(i => i.FromUsername == "ann+1001")));
                // Exactly one removal reached the inviter, which shows that the earlier decline
                // was sent once and not repeated.
                Assert.Single(bob.OfType<solnerex.core.platform.websocket.incoming.InvitationRemoval>());
            });
        }

        // Signed in from the online menu's ranked games, the player joins the two-player queue,
        // which the ranked menu still lists once she has logged out and signed in again, and
        // leaves it: the next two players who join are matched with each other, not with her. She
        // joins again, logs out and signs in again: the next player who joins is matched with her,
        // and both are told.
        [Fact]
        public void AQueueIsListedAfterSigningInAgainAndOnceLeftMatchesNobody()
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port, "--platform"));
            menus(port, platform =>
            {
                // Going to ranked games asks for a sign-in, which then continues to the ranked
                // menu.
                Finder.FindOrThrow<OnlineGameSelect>().PlayRankedMatch();
                signIn<RankedGameSelect>("ann@example.org");
                var queue = Finder.FindOrThrow<cardinal.matchMaking.PlayQueue>();
                // Joins the two-player queue, logs out through the confirmation, signs in again,
                // and checks that the queue is listed again.
                void queuedAndSignedInAgain()
                {
                    ((RankedGameSelect)DialogRenderer.Top).TwoPlayerGame();
                    Assert.True(queue.ContainsQueue("PBMTwoPlayer"));
                    Finder.FindOrThrow<GlobalNav>().LogOut();
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is LogOutConfirmation, 200));
                    ((LogOutConfirmation)DialogRenderer.Top).LogOut();
                    // The check uses the type's name, since the menu's type is not used directly
                    // in this file.
                    Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top.GetType().Name == "GameSelectMenu", 200));
                    bool listed = false;
                    // The listener is attached before the sign-in, because the queue update that
                    // lists the queue again arrives during it.
                    queue.OnQueueUpdated.AddListener(() => listed = true);
                    Finder.FindOrThrow<OnlineGameSelect>().PlayRankedMatch();
                    signIn<RankedGameSelect>("ann@example.org");
                    Assert.True(ServerLinkTests.waitFor(() => listed));
                    Assert.True(queue.ContainsQueue("PBMTwoPlayer"));
                }
                // Joins the same queue from a new guest and returns its request once it is no
                // longer requesting, whether found or still waiting.
                solnerex.core.matchmaking.State queued(string device)
                {
                    var session = new GameObject("session").AddComponent<SessionProvider>();
                    // Kept past the match scene the player's match found takes her to.
                    UnityEngine.Object.DontDestroyOnLoad(session);
                    session.Initialize(guest(port, device));
                    var asked = new cardinal.matchMaking.CardinalMatchmakingSource(session).RequestMatch(new RequestQueueMatch(null, "PBMTwoPlayer", null));
                    Assert.True(ServerLinkTests.waitFor(() => asked.Status != solnerex.core.matchmaking.Statuses.Requesting));
                    return asked;
                }
                queuedAndSignedInAgain();
                ((RankedGameSelect)DialogRenderer.Top).LeaveQueue("PBMTwoPlayer");
                Assert.True(ServerLinkTests.waitFor(() => !queue.ContainsQueue("PBMTwoPlayer")));
                // Two fresh guests join after she left.
                var next = new[] { "device-q2", "device-q3" }.Select(queued).ToList();
                Assert.True(ServerLinkTests.waitFor(() => next.All(asked => asked.Status == solnerex.core.matchmaking.Statuses.Found)));
                // Both guests get the same game ID, so they were matched with each other and not
                // with the player who left.
                Assert.Equal(next[0].GameID, next[1].GameID);

                queuedAndSignedInAgain();
                solnerex.core.matchmaking.messages.incoming.MatchFound found = null;
                // The listener is on her signed-in session, so it shows that the match reaches her
                // as well as the new guest.
                Finder.FindOrThrow<SessionProvider>().AddListener<solnerex.core.matchmaking.messages.incoming.MatchFound>(match => found = match);
                var matched = queued("device-q4");
                Assert.True(ServerLinkTests.waitFor(() => found != null && matched.Status == solnerex.core.matchmaking.Statuses.Found));
                // The guest's found game and the game in her notice have to be the same one.
                Assert.Equal(matched.GameID, found.GameID);
            });
        }

        /// <summary>
        /// On a server stand-in with the platform, from the start's menus: Ann's and Bob's accounts
        /// made, with their screen names; Bob, signed in on the platform through the provider
        /// before Ann's sign-in takes it over, invites her by the name given on his own socket,
        /// whose messages go to his list; Ann signs in from the nav bar's friends, and her list
        /// shows the invitation. Then the steps, given the game port, her provider and Bob's messages.
        /// </summary>
        private void invitedAnn(string name, Action<int, PlatformProvider, List<TypedMessage>> steps)
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port, "--platform"));
            menus(port, platform =>
            {
                // Registers two platform accounts, each with an e-mail built from its screen name
                // and its own password.
                foreach (var (who, password) in new[] { ("ann", "secret1"), ("bob", "secret2") })
                    run(new solnerex.core.account.registration.RegisterNewPlatformAccount(new solnerex.core.account.registration.RegistrationRequest(platform, "zen", "", who + "@example.org", password, who), TextLocalization.Locale.en_US));
                var provider = Finder.FindOrThrow<PlatformProvider>();
                bool signedIn = false;
                // Gets a platform token for the inviter. It is stored in the provider until the
                // invitee's sign-in replaces it.
                provider.GetToken(platform + "/account/v1/zen/auth", "bob@example.org", "secret2", (status, error) => signedIn = true);
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return signedIn; }, 5000));
                // Replacing the first four characters with ws turns an http address into a ws one
                // and an https address into a wss one, with a slash added at the end.
                var socket = new PlatformWebSocket("ws" + platform.Substring(4) + "/", "zen", false);
                var bob = new List<TypedMessage>();
                // Roster entries, invitations and invitation removals are all collected in one
                // list, which the steps read as the inviter's messages.
                socket.Dispatcher.AddHandler<RosterEntry>(bob.Add);
                socket.Dispatcher.AddHandler<InvitationEntry>(bob.Add);
                socket.Dispatcher.AddHandler<solnerex.core.platform.websocket.incoming.InvitationRemoval>(bob.Add);
                // The dispatcher's coroutine runs on the provider, so handlers fire as frames are
                // pumped.
                provider.StartCoroutine(socket.Dispatcher.DispatchMessages());
                // Connects with the token currently stored, which at this point is the inviter's.
                socket.Connect(PlatformProvider.Token);
                Assert.True(ServerLinkTests.waitFor(() => socket.State == PlatformWebSocket.SocketState.Authenticated));
                socket.Write(new CreateInvitation(name));
                // The inviter's own socket receives the invitation he sent, which shows the server
                // has stored it.
                Assert.True(ServerLinkTests.waitFor(() => bob.OfType<InvitationEntry>().Any()));

                Finder.FindOrThrow<GlobalNav>().OpenFriendsList();
                signIn<FriendListMenu>("ann@example.org");
                // A row appears once the signed-in list has loaded the invitation.
                Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return Finder.TryFind<FriendListMenuItem>() != null; }, 5000));
                // The invitation the invitee received has to come from the same sender the
                // inviter's socket saw.
                Assert.Equal(bob.OfType<InvitationEntry>().Single().From, provider.Invitations.ReceivedInvitations.Single().From);
                steps(port, provider, bob);
            });
        }

        /// <summary>Goes to the friend game, whose seats each offer these rows; its seats.</summary>
        private static UnityEngine.UI.ScrollRect[] friendGame(params FriendGameMenuItem.SelectionType[] rows)
        {
            // Goes to the friend game from whatever dialog is on top and waits until it is shown.
            DialogRenderer.Top.Goto<FriendGameMenu>();
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top is FriendGameMenu, 200));
            // One more frame fills the seats' rows before they are read.
            PlayerLoop.Frame();
            var seats = (UnityEngine.UI.ScrollRect[])typeof(FriendGameMenu).GetField("friendSlots", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(DialogRenderer.Top);
            foreach (var seat in seats)
                Assert.Equal(rows, seat.content.GetComponentsInChildren<FriendGameMenuItem>().Select(row => row.type));
            return seats;
        }

        /// <summary>A guest's session on the server stand-in, and the friends session granted with it.</summary>
        private WargSession loginWithFriends(int port, string device, out string friendsSession)
        {
            var mine = guest(port, device);
            var session = new GameObject("session").AddComponent<SessionProvider>();
            string granted = null;
            // The granted message is parsed to get the friends session ID. The listener is added
            // before Initialize so the grant is not missed.
            session.AddListener<GrantedSocialSession>(msg => granted = new FriendResponse(msg.FriendResponse).SessionID);
            session.Initialize(mine);
            // Waits up to 3000 ms for the grant after the session starts.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return granted != null; }, 3000));
            friendsSession = granted;
            return mine;
        }

        /// <summary>A guest's session on the server stand-in.</summary>
        private static WargSession guest(int port, string device)
        {
            // Connects with the same gateway settings the tests use everywhere, then makes an
            // anonymous account for the device.
            var session = connect(new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null));
            run(new CreateAnonymousAccount(session, device));
            return session;
        }

        /// <summary>
        /// The start's boot up to the game-select menu, its settings pointed at the server stand-in
        /// started last (with --platform), then the steps, given the platform's address.
        /// </summary>
        private void menus(int port, Action<string> steps)
        {
            // Keeps the command executor alive through the boot's scene loads.
            UnityEngine.Object.DontDestroyOnLoad(Finder.FindOrThrow<CommandExecutor>().gameObject);
            // Passes the last launched server, which is the one each caller has just launched with
            // --platform.
            ZenMenusTests.bootMenus(steps, servers.Last(), port);
        }

        /// <summary>Signs in on the login form the menus went to; returns the menu it continues to.</summary>
        private static T signIn<T>(string email) where T : DialogRenderer
        {
            var form = Finder.FindOrThrow<LoginForm>();
            // Waits for the login form to be on top before filling it in.
            Assert.True(PlayerLoop.RunUntil(() => DialogRenderer.Top == form, 200));
            foreach (var field in new[] { "emailInput", "passwordInput" })
                ((UnityEngine.UI.InputField)typeof(LoginForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).text = field == "emailInput" ? email : "secret1";
            form.Login();
            // The form goes on to the requested menu type once the login succeeds; a wrong type or
            // a failed login makes this time out.
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return DialogRenderer.Top is T; }, 5000));
            // The menu's show ends a frame after it is on top, as the player sees it.
            PlayerLoop.Frame();
            return (T)DialogRenderer.Top;
        }

        private static WargSession connect(ThrottledGatewayConnector gateway)
        {
            // Connecting is a command, and only a session from a connection that succeeded is
            // returned.
            var connect = new Connect(gateway);
            run(connect);
            Assert.True(connect.Status().Succeeded);
            return connect.Session;
        }

        private static SerializedEntity entity(string className, AccountID owner, params SerializedEntity[] children)
        {
            // The class name is prefixed with the rules' entity namespace. Each entity gets a
            // fresh ID and attributes made from the attribute definitions.
            return new SerializedEntity { EntityID = new EntityID(Guid.NewGuid()), OwningPlayerID = owner, EntityName = "com.sylevia.hydra.rules.entities." + className,
                Attributes = new MutableAttributes(hydra.attributes.HydraAttributes.Definitions), Children = children };
        }

        /// <summary>Executes the command and runs frames, giving the socket threads time, until it ends.</summary>
        private static void run(Command command)
        {
            command.Execute();
            var clock = Stopwatch.StartNew();
            // Polls for up to 10000 ms, sleeping 1 ms between frames.
            while (!command.Completed && clock.ElapsedMilliseconds < 10000)
            {
                PlayerLoop.Frame();
                Thread.Sleep(1);
            }
            // A command that is still running when the time runs out fails the test here instead
            // of leaving it to later steps.
            Assert.True(command.Completed);
        }
    }
}
