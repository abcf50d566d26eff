/*
 * Exercises the client's link to the game server against a stub server process started per test
 * over loopback, along with the raw frame decoder, the platform message dispatcher and the
 * platform sign-in, socket and registration calls. Each test calls startServer, which goes through
 * launchServer and locateServer: the stub is built once per run under a lock, then launched, and
 * its first output line gives the port. Started processes collect in servers, which Dispose kills
 * and waits on, and both the constructor and Dispose reset the PlayerLoop. Replies are produced on
 * socket threads and reach listeners as frames run, so the tests poll with waitFor, which pumps
 * frames for up to 10 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.account.messages;
using solnerex.core.account.registration;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.platform.authentication;
using solnerex.core.platform.providers;
using solnerex.core.platform.websocket;
using solnerex.core.session;
using solnerex.core.wargServer;
using solnerex.core.wargServer.authentication;
using solnerex.core.wargServer.authentication.digest;
using solnerex.core.wargServer.connectors;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game-server link against the server stand-in (stubs/GameServer) over loopback. Each test
    /// starts its own stand-in (built here once if needed) and stops it at the end.
    /// </summary>
    [Collection("Engine")]
    public class ServerLinkTests : IDisposable
    {
        /// <summary>
        /// Guards serverDll so that concurrent callers from other test classes trigger a single
        /// build; serverDll stays null until a build succeeds and then caches the output path for
        /// the rest of the process.
        /// </summary>
        private static readonly object buildLock = new object();
        private static string serverDll;
        /// <summary>
        /// Processes started by this instance; tests index servers[0] to kill the stub or read its
        /// extra output lines.
        /// </summary>
        private readonly List<Process> servers = new List<Process>();

        /// <summary>
        /// xUnit creates a new instance for each test, so this reset runs before every test.
        /// </summary>
        public ServerLinkTests()
        {
            PlayerLoop.Reset();
            ReflectionTypeInitializer.Initialize();
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            // A process a test already killed fails the HasExited check and goes straight to
            // WaitForExit, and every process is waited on before its handle is disposed.
            foreach (var server in servers)
            {
                if (!server.HasExited) server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        [Fact]
        public void AProtobufFrameIsReadAsItsFieldsByNumber()
        {
            // field 1: varint 150; field 2: the bytes "hi"; field 1 again: varint 1
            var body = new byte[] { 0x08, 0x96, 0x01, 0x12, 0x02, 0x68, 0x69, 0x08, 0x01 };
            var frame = new solnerex.core.wargServer.raw.RawMessage(7, new solnerex.core.wargServer.raw.RawFlags(2), body);

            // Deserialize groups values by field number in wire order, so a repeated field becomes
            // a list with several entries; varints come back as ulong and length-delimited fields
            // as byte[].
            var fields = Assert.IsType<Dictionary<int, List<object>>>(frame.Deserialize(null, new byte[64]));

            Assert.Equal(new object[] { 150UL, 1UL }, fields[1]);
            Assert.Equal("hi", System.Text.Encoding.UTF8.GetString((byte[])Assert.Single(fields[2])));
        }

        [Fact]
        public void ARefusedAuthenticationIsAFailureOrAnError()
        {
            var session = connector(startServer()).Connect();
            // An empty device ID is still a well-formed request, so the refusal arrives as a
            // Failure carrying a non-empty reason ID.
            session.Write(message("AuthenticateHydraDeviceID", new Dictionary<string, object> { { "deviceID", "" } }));
            var failed = AuthenticationResult.FromMessage(session.Read());
            Assert.False(failed.Succeeded);
            Assert.False(string.IsNullOrEmpty(failed.Failure.Reason.ID));

            // A null value yields a result whose Error is set rather than a Failure.
            session.Write(message("AuthenticateHydraDeviceID", null));
            var error = AuthenticationResult.FromMessage(session.Read());
            Assert.False(error.Succeeded);
            Assert.NotNull(error.Error);
        }

        [Fact]
        public void RepliesReachTheListenersCompressedAndBundledAndLogoutEndsTheSession()
        {
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            // With "--compress" the stub compresses its replies, and they must still decode into
            // the typed messages the listeners expect.
            provider.Initialize(connector(startServer("--compress")).Connect());
            var received = new List<object>();
            provider.AddListener<DigestSalt>(m => received.Add(m));
            provider.AddListener<RequestedAuthType>(m => received.Add(m));
            provider.AddListener<SessionProvider.Disconnected>(m => received.Add(m));

            provider.WriteSimpleMessage("RequestDigestSalt");
            Assert.True(waitFor(() => received.Count == 1));
            Assert.False(string.IsNullOrEmpty(((DigestSalt)received[0]).Salt));

            // Both requests travel in one bundle, and their replies must be dispatched in the same
            // order as the requests.
            provider.Write(new MessageBundleMessage { messages = new object[] { message("RequestAuthType", null), message("RequestDigestSalt", null) } });
            Assert.True(waitFor(() => received.Count == 3));
            Assert.IsType<RequestedAuthType>(received[1]);
            Assert.IsType<DigestSalt>(received[2]);

            // No waitFor here: the Disconnected message with reason Logout has to be dispatched
            // during Logout itself, and Session is null once it returns.
            provider.Logout();
            var disconnected = Assert.IsType<SessionProvider.Disconnected>(received.Last());
            Assert.Equal(WargSession.DisconnectReasons.Logout, disconnected.Reason);
            Assert.Null(provider.Session);
        }

        [Fact]
        public void APongEndsThePingAndItsRoundTripGoesIntoTheLatencyAverage()
        {
            var session = connector(startServer()).Connect();
            var clock = Stopwatch.StartNew();
            // The first ping goes out at once; a second SendPing returns false until the pong
            // arrives, so waitFor keeps retrying until it succeeds.
            Assert.True(session.SendPing());
            // A ping waits for its pong before the next may go.
            Assert.True(waitFor(() => session.SendPing()));
            // The average must be non-negative and cannot exceed the time elapsed since the clock
            // started, plus a small margin, because the measured round trip falls within that
            // window.
            Assert.InRange(session.LatencyAverage, 0, (int)clock.ElapsedMilliseconds + 16);
            session.Close();
        }

        [Fact]
        public void ALostConnectionIsDispatchedAsDisconnectedWithItsReason()
        {
            var provider = new GameObject("session").AddComponent<SessionProvider>();
            provider.Initialize(connector(startServer()).Connect());
            SessionProvider.Disconnected disconnected = null;
            provider.AddListener<SessionProvider.Disconnected>(m => disconnected = m);

            // Killing the process drops the connection from the server side; because no logout was
            // sent, the reason is UNKNOWN rather than Logout.
            servers[0].Kill(true);
            Assert.True(waitFor(() => disconnected != null));
            Assert.Equal(WargSession.DisconnectReasons.UNKNOWN, disconnected.Reason);
            Assert.False(provider.Initialized);
        }

        /// <summary>
        /// Whisper has no registered handler, so the dispatcher must skip it, while ChatLine has
        /// one.
        /// </summary>
        private sealed class ChatLine : TypedMessage {}
        private sealed class Whisper : TypedMessage {}

        /// <summary>
        /// An empty component used only to run the dispatcher's coroutine.
        /// </summary>
        private sealed class Host : MonoBehaviour {}

        [Fact]
        public void ThePlatformDispatcherHandsQueuedMessagesToTheHandlersOfTheirType()
        {
            var dispatcher = new TypedMessageDispatcher();
            var lines = new List<ChatLine>();
            dispatcher.AddHandler<ChatLine>(lines.Add);
            new GameObject("platform").AddComponent<Host>().StartCoroutine(dispatcher.DispatchMessages());

            var line = new ChatLine();
            // Messages are queued from another thread, the way a socket thread would queue them,
            // and Join guarantees that both are queued before the assertions run.
            var socketThread = new Thread(() =>
            {
                ((IMessageDispatcher)dispatcher).QueueMessage(new Whisper());
                ((IMessageDispatcher)dispatcher).QueueMessage(line);
            });
            socketThread.Start();
            socketThread.Join();
            // Queuing alone delivers nothing; the handlers run only when the coroutine steps
            // during a frame.
            Assert.Empty(lines);

            PlayerLoop.Frame();
            // Only the ChatLine reaches the ChatLine handler, and the Whisper queued ahead of it
            // is not delivered there.
            Assert.Equal(new[] { line }, lines);
            dispatcher.Dispose();
        }

        private sealed class Accounts : IAccountFactory
        {
            /// <summary>
            /// Wraps each serialized account in an AccountComponent, which becomes
            /// accounts.Account.
            /// </summary>
            public AccountComponent Create(SerializableAccount account) { return new AccountComponent(account); }
        }

        [Fact]
        public void TheAccountComesWithTheSessionAndGoesWithIt()
        {
            var connection = new AsyncConnection(connector(startServer()));
            // StartConnect moves the connection to AUTHENTICATE, where the session already lists
            // the auth types the server accepts; StartAuthenticating with digest credentials then
            // moves it to RUNNING.
            connection.StartConnect();
            Assert.True(waitFor(() => connection.CurrentState == AsyncConnection.State.AUTHENTICATE));
            Assert.Contains("sha1", connection.Session.ValidAuthTypes);
            connection.StartAuthenticating(new DigestAuthenticator(), new DigestCredentials { Username = "ann", Password = "secret" });
            Assert.True(waitFor(() => connection.CurrentState == AsyncConnection.State.RUNNING));

            var provider = new GameObject("session").AddComponent<SessionProvider>();
            var accounts = new GameObject("account").AddComponent<AccountProvider>();
            accounts.SetFactory(new Accounts());
            // The instance is not kept; the test depends only on its linking the session provider
            // to the account provider.
            new WargAccountSource(accounts, provider);
            int connects = 0;
            provider.AddListener<SessionProvider.Connected>(() => connects++);

            provider.Initialize(connection.Session);
            // Initialize dispatches Connected exactly once, synchronously, and the account for the
            // authenticated user is present at that point.
            Assert.Equal(1, connects);
            Assert.Equal("ann", accounts.Account.Username);
            provider.Logout();
            // Logging out of the session also clears the account provider.
            Assert.False(accounts.Initialized);
        }

        [Fact]
        public void APlatformSignInOpensTheSocketWhoseMessagesKeepTheInvitations()
        {
            startServer("--platform");
            // launchServer has already consumed the port line, so this reads the stub's next line,
            // the one carrying the platform base URL.
            var platformLine = servers[0].StandardOutput.ReadLine();
            string url = platformLine.Substring(platformLine.IndexOf("http://"));
            var platform = new GameObject("platform").AddComponent<PlatformProvider>();
            ApiStatus status = ApiStatus.UnknownError;
            AuthResponseError refusal = null;
            bool answered = false;

            // An empty password is refused with ClientError and code 403, and no token is stored.
            platform.GetToken(url + "auth", "ann", "", (s, e) => { status = s; refusal = e; answered = true; });
            Assert.True(waitFor(() => answered));
            Assert.Equal(ApiStatus.ClientError, status);
            Assert.Equal(403, refusal.Code);
            Assert.Null(PlatformProvider.Token);

            // Bob signs in first: an invitation reaches only an account the platform knows.
            answered = false;
            platform.GetToken(url + "auth", "bob", "pw", (s, e) => answered = true);
            Assert.True(waitFor(() => answered));
            answered = false;
            platform.GetToken(url + "auth", "ann", "pw", (s, e) => { status = s; answered = true; });
            Assert.True(waitFor(() => answered));
            Assert.Equal(ApiStatus.Success, status);
            Assert.True(PlatformProvider.Token.IsValid());

            // Replacing "http" with "ws" turns the HTTP base URL into the websocket URL for the
            // same server.
            platform.Connect("ws" + url.Substring(4), "test");
            // The roster limit is set from messages that arrive on the socket, so waiting for it
            // confirms the socket is open and receiving.
            Assert.True(waitFor(() => platform.MaxRosterLimit == 100));
            platform.AddFriend("bob");
            Assert.True(waitFor(() => platform.Invitations.SentInvitations.Any()));
            Assert.Equal("bob", platform.Invitations.SentInvitations.Single().ToUsername);

            platform.Disconnect();
            // Disconnecting from the socket also clears the stored token.
            Assert.True(waitFor(() => !platform.Connected));
            Assert.Null(PlatformProvider.Token);
        }

        [Fact]
        public void APlatformAccountIsRegisteredOnceForAUsername()
        {
            startServer("--platform");
            var platformLine = servers[0].StandardOutput.ReadLine();
            string url = platformLine.Substring(platformLine.IndexOf("http://"), platformLine.Length - platformLine.IndexOf("http://") - 1);
            // A CommandExecutor is put in the scene before the registration commands are executed.
            new GameObject("managers").AddComponent<CommandExecutor>();
            var request = new RegistrationRequest(url, "test", "Ann A", "ann@example.com", "pw", "ann");

            var first = new RegisterNewPlatformAccount(request, TextLocalization.Locale.en_US);
            first.Execute();
            Assert.True(waitFor(() => first.Completed));
            Assert.True(first.Status().Succeeded);

            var second = new RegisterNewPlatformAccount(request, TextLocalization.Locale.en_US);
            second.Execute();
            Assert.True(waitFor(() => second.Completed));
            // Repeating the identical request is refused with 409, and the response body holds the
            // server's message text.
            Assert.Equal(409, second.Status().Code);
            Assert.Equal("Username taken.", second.Response.ResponseContent);
        }

        private static ThrottledGatewayConnector connector(int port)
        {
            // Every test connects to loopback at the given port with the same fixed arguments.
            return new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null);
        }

        private static Dictionary<string, object> message(string name, object value)
        {
            // Builds the name/value shape that sessions write; the value may be null, as in the
            // error case above.
            return new Dictionary<string, object> { { "name", name }, { "value", value } };
        }

        /// <summary>
        /// Runs frames, giving the socket threads time, until the condition holds or 10 s pass.
        /// </summary>
        /// <summary>Runs frames until the condition holds, for at most 10 s (the other test classes use it too).</summary>
        internal static bool waitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            // The condition is checked before every frame, so a condition that already holds
            // returns true without running any frame.
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > 10000) return false;
                PlayerLoop.Frame();
                // Sleeping briefly yields to the socket threads so their replies can be queued
                // before the next frame.
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>
        /// Starts the stand-in on a free port with the given options and returns the port.
        /// </summary>
        private int startServer(params string[] options)
        {
            int port;
            // launchServer sets the port through its out parameter, and the process is tracked so
            // that Dispose stops it.
            servers.Add(launchServer(out port, options));
            return port;
        }

        /// <summary>Starts the stand-in on a free port with the given options (the other test classes use it too).</summary>
        internal static Process launchServer(out int port, params string[] options)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(locateServer());
            // The stub receives "0" in its port argument, and the real port is read back from its
            // output below.
            start.ArgumentList.Add("0");
            foreach (var option in options) start.ArgumentList.Add(option);
            var server = Process.Start(start);
            var line = server.StandardOutput.ReadLine();
            Assert.StartsWith("listening on 127.0.0.1:", line);
            port = int.Parse(line.Substring(line.LastIndexOf(':') + 1));
            return server;
        }

        /// <summary>The stand-in's program, built once a test run (the other test classes use it too).</summary>
        internal static string locateServer()
        {
            lock (buildLock)
            {
                // Once a build has succeeded, later callers return the cached path without
                // building again.
                if (serverDll != null) return serverDll;
                var root = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(root.FullName, "Game.csproj"))) root = root.Parent;
                var project = Path.Combine(root.FullName, "stubs", "GameServer");
                var output = Path.Combine(project, "bin", "tests");
                var build = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
                // Builds the stub quietly into stubs/GameServer/bin/tests so that its path can be
                // predicted.
                foreach (var arg in new[] { "build", Path.Combine(project, "GameServer.csproj"), "-o", output, "-nologo", "-v", "q" }) build.ArgumentList.Add(arg);
                using (var process = Process.Start(build))
                {
                    var log = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    // Reading all output before WaitForExit keeps a full pipe from stalling the
                    // build, and a failed build fails the test with the build log as its message.
                    Assert.True(process.ExitCode == 0, log);
                }
                return serverDll = Path.Combine(output, "GameServer.dll");
            }
        }
    }
}
