using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using cardinal.match.spectator.commands;
using cardinal.match.spectator.messages.incoming;
using cardinal.narthex.commands;
using cardinal.src.match.commands;
using cardinal.src.match.spectator.messages.incoming;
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
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class SocialTests : IDisposable
    {
        private readonly List<Process> servers = new List<Process>();

        public SocialTests()
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("Managers").AddComponent<CommandExecutor>();
            ReflectionTypeInitializer.Initialize();
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            foreach (var server in servers)
            {
                if (!server.HasExited) server.Kill(true);
                server.WaitForExit();
                server.Dispose();
            }
        }

        [Fact]
        public void AKickedSpectatorLeavesThePlayersObserverList()
        {
            int port;
            servers.Add(ServerLinkTests.launchServer(out port));
            var gateway = new ThrottledGatewayConnector("127.0.0.1", port, false, "test", new Dictionary<string, string>(), null, null, null);
            var mine = connect(gateway);
            run(new CreateAnonymousAccount(mine, "device-s1"));
            var me = mine.Authentication.Success.Account.AccountID;
            var session = new GameObject("session").AddComponent<SessionProvider>();
            session.Initialize(mine);
            var accounts = session.gameObject.AddComponent<AccountProvider>();
            accounts.SetFactory(new hydra.data.account.HydraAccountProvider());
            accounts.Initialize(new SerializableAccount { AccountID = me, Attributes = new MutableAttributes() });
            var opponent = new AccountID(Guid.NewGuid());
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState { GameID = new GameID(Guid.NewGuid()), PlayerAccounts = new[] { opponent, me }, Entities = entity("HydraPlayMat", null,
                entity("HydraPlayerEntity", me), entity("HydraPlayerEntity", opponent)) }, me);
            var watcher = new HydraObserverInfo { AccountID = new AccountID(Guid.NewGuid()), Username = "squire" };
            var bystander = new HydraObserverInfo { AccountID = new AccountID(Guid.NewGuid()), Username = "page" };
            match.ObserverModel.AddObservers(new[] { watcher, bystander });
            // The server's notice is handled by its message command, as the match plays it.
            StopBeingObservedBy notice = null;
            session.AddListener<StopBeingObservedBy>(msg => notice = msg);

            // Removing a friend who watches kicks them the same way.
            run(new KickMatchObservers(match.ObserverModel.Observers[watcher.AccountID]));
            Assert.True(PlayerLoop.RunUntil(() => { Thread.Sleep(1); return notice != null; }, 3000));
            run(new StopBeingObservedByCommand(notice));

            Assert.False(match.ObserverModel.Observers.ContainsKey(watcher.AccountID));
            Assert.True(match.ObserverModel.Observers.ContainsKey(bystander.AccountID));
        }

        private static WargSession connect(ThrottledGatewayConnector gateway)
        {
            var connect = new Connect(gateway);
            run(connect);
            Assert.True(connect.Status().Succeeded);
            return connect.Session;
        }

        private static SerializedEntity entity(string className, AccountID owner, params SerializedEntity[] children)
        {
            return new SerializedEntity { EntityID = new EntityID(Guid.NewGuid()), OwningPlayerID = owner, EntityName = "com.sylevia.hydra.rules.entities." + className,
                Attributes = new MutableAttributes(hydra.attributes.HydraAttributes.Definitions), Children = children };
        }

        /// <summary>Executes the command and runs frames, giving the socket threads time, until it ends.</summary>
        private static void run(Command command)
        {
            command.Execute();
            var clock = Stopwatch.StartNew();
            while (!command.Completed && clock.ElapsedMilliseconds < 10000)
            {
                PlayerLoop.Frame();
                Thread.Sleep(1);
            }
            Assert.True(command.Completed);
        }
    }
}
