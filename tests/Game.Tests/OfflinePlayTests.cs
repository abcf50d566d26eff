using System;
using System.Linq;
using game.src.match.history;
using game.src.match.history.serialization;
using hydra.attributes;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.messages;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Engine")]
    public class OfflinePlayTests
    {
        static Guid Id(string name)
        {
            var bytes = new byte[16];
            System.Text.Encoding.ASCII.GetBytes(name).CopyTo(bytes, 0);
            return new Guid(bytes);
        }

        static MutableAttributes named(string name)
        {
            var attributes = new MutableAttributes(HydraAttributes.Definitions);
            if (name != null)
                attributes.SetAttribute(HydraAttributes.Name.Factory(new LocalizableText(name)));
            return attributes;
        }

        static SerializedEntity entity(string id, string owner, string className, MutableAttributes attributes, params SerializedEntity[] children)
        {
            return new SerializedEntity { EntityID = new EntityID(Id(id)), OwningPlayerID = owner == null ? null : new AccountID(Id(owner)), EntityName = className, Attributes = attributes, Children = children };
        }

        static SerializedEntity historyEntry(string id, string source)
        {
            var attributes = named(null);
            attributes.SetAttribute(HydraAttributes.PlayHistorySource.Factory(new SerializablePlayHistoryEntity { ID = new EntityID(Id(source)), Attrs = named(source) }));
            return entity(id, null, "com.sylevia.hydra.rules.entities.PlayHistoryEntry", attributes);
        }

        static HydraMatchData startMatch(params SerializedEntity[] trayEntries)
        {
            PlayerLoop.Reset();
            Finder.ClearCache();
            new GameObject("managers").AddComponent<CommandExecutor>();
            var match = new GameObject("match").AddComponent<HydraMatchData>();
            match.Configure(new SerializedGameState
            {
                PlayerAccounts = new[] { new AccountID(Id("them")), new AccountID(Id("me")) },
                Entities = entity("mat", null, "com.sylevia.hydra.rules.entities.HydraPlayMat", named(null),
                    entity("p1", "me", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", named(null),
                        entity("hand1", "me", "com.sylevia.hydra.rules.entities.HydraPlayArea", named("hand"))),
                    entity("p2", "them", "com.sylevia.hydra.rules.entities.HydraPlayerEntity", named(null)),
                    entity("tray", null, "com.sylevia.hydra.rules.entities.PlayHistoryTray", named(null), trayEntries))
            }, new AccountID(Id("me")));
            return match;
        }

        // The match history shows the newest entries of the play history tray, at most as many as
        // it is given, each with what its source was when it was played: an entity of its own,
        // outside the match.
        [Fact]
        public void TheMatchHistoryShowsTheNewestEntriesWithWhatTheirSourceWas()
        {
            var match = startMatch(historyEntry("e1", "wolf"), historyEntry("e2", "bear"), historyEntry("e3", "crow"));

            var history = new MatchHistoryModel(match.Entities, 2);

            Assert.Equal(new[] { new EntityID(Id("e2")), new EntityID(Id("e3")) }, history.Items.Select(item => item.ID).ToArray());
            var source = history.Items[1].Source.FalseEntity;
            Assert.Equal("crow", source.GetOne<NameData>().UnlocalizedName);
            Assert.Null(source.Parent);
            Assert.False(match.Entities.All.ContainsKey(new EntityID(Id("crow"))));
        }

        // The cheat console's "doink" points an arrow at the first entity whose name holds the
        // query, in the mode given.
        [Fact]
        public void TheDoinkCheatPointsAnArrowAtTheNamedEntity()
        {
            var match = startMatch();
            var cheats = new GameObject("console").AddComponent<solnerex.core.cheats.Cheats>();

            cheats.RunCheat("doink hand Left");
            PlayerLoop.Frame();

            var hand = match.Entities[new EntityID(Id("hand1"))];
            Assert.True(match.Doinkers.ContainsKey(hand));
            Assert.Equal("Left", match.Doinkers[hand].Highlight);
        }
    }
}
