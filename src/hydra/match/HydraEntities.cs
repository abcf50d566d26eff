using System;
using System.Collections.Generic;
using cardinal.match.data;
using cardinal.src.match;
using cardinal.src.match.data;
using hydra.attributes;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;
using solnerex.core.timers;
using solnerex.core.util;

namespace hydra.match {
    /// <summary>
    /// The card match's entities: the playmat's lanes, gems and history tray, and each player's
    /// piles. Player1 is the first account given (the viewing player), Player2 the other. Slots stay
    /// null until introduce sees the matching entity.
    /// </summary>
    public class HydraEntities : Entities {
        private readonly AccountID[] playerAccountIDs;
        private readonly MutablePlayerEntities[] players;
        public readonly PlayerEntities Player1;
        public readonly PlayerEntities Player2;

        public EntityComponent PlaymatLane1 { get; private set; }
        public EntityComponent PlaymatLane2 { get; private set; }
        public EntityComponent PlaymatGem1 { get; private set; }
        public EntityComponent PlaymatGem2 { get; private set; }
        public EntityComponent PlayHistoryTray { get; private set; }

        private HydraEntities(AccountID[] playerAccountIDs) {
            this.playerAccountIDs = playerAccountIDs;
            players = new[] { new MutablePlayerEntities(), new MutablePlayerEntities() };
            Player1 = new PlayerEntities(players[0]);
            Player2 = new PlayerEntities(players[1]);
        }

        /// <summary>
        /// playerAccountIDs holds Player1's account first, then Player2's.
        /// </summary>
        public static HydraEntities Create(AccountID[] playerAccountIDs, SerializedEntity playmat) {
            var result = new HydraEntities(playerAccountIDs);
            result.initialize(playmat);
            result.configurePlayer(result.Player1.Player);
            result.configurePlayer(result.Player2.Player);
            result.configureEmotes();
            return result;
        }

        protected override EntityComponent createEntity(EntityID id, AccountID owningPlayerID, EntityComponent parent) {
            EntityComponent entity = new EntityComponent(id, owningPlayerID, new MutableAttributes(HydraAttributes.Definitions));
            ReadOnlyAttributes entityAttr = entity;
            new DataComposition(entity, new NameData(entityAttr.GetAttribute(HydraAttributes.Name)),
                new ControllingPlayerData(this, entityAttr.GetAttribute(HydraAttributes.HydraControllingPlayer)),
                new AttackData(entityAttr), new hydra.match.data.InPlayData(entityAttr), new PlayerRingTutorialData());
            return entity;
        }

        protected override void add(EntityComponent entity) {
        }

        /// <summary>
        /// Children of the playmat are players, lanes, gems (the first seen is Gem1) and the play
        /// history tray; children of a player are its piles and shields.
        /// </summary>
        protected override void introduce(EntityComponent entity, IHasAttributes attributes) {
            if (entity == Playmat) {
                Playmat.Add(new HydraPlaymatData(), new PlaymatActivePlayer());
                return;
            }
            if (entity.Parent == Playmat) {
                if (entity.IsPlayer()) {
                    getPlayerEntities(entity.OwningPlayerID).Player = entity;
                } else if (entity.IsPlaymatLane1()) {
                    PlaymatLane1 = entity;
                } else if (entity.IsPlaymatLane2()) {
                    PlaymatLane2 = entity;
                } else if (entity.IsPlaymatGem()) {
                    if (PlaymatGem1 == null || PlaymatGem1 == entity) {
                        PlaymatGem1 = entity;
                    } else {
                        PlaymatGem2 = entity;
                    }
                } else if (entity.IsPlayHistoryTray()) {
                    PlayHistoryTray = entity;
                }
            } else if (entity.Parent != null && entity.Parent.IsPlayer()) {
                introducePlayerEntity(getPlayerEntities(entity.Parent.OwningPlayerID), entity);
            }
        }

        /// <summary>
        /// The player's timers, whether it is active, and whether its disconnect loses it the
        /// game; run once the playmat tree is introduced.
        /// </summary>
        void configurePlayer(EntityComponent player) {
            ReadOnlyAttributes playerAttr = player;
            Timers timers = Finder.Find<Timers>();
            var isActive = new zen.data.PlayerIsActiveData(Playmat.GetOne<PlaymatActivePlayer>());
            player.Add(new TurnTimerData(timers, playerAttr.GetAttribute(HydraAttributes.Timers)),
                new PromptTimerData(timers, playerAttr.GetAttribute(HydraAttributes.Timers)), new PlayerTimer(), isActive,
                new PlayerDisconnectData(isActive, Playmat.GetOne<HydraPlaymatData>(), playerAttr.GetAttribute(HydraAttributes.HydraDisconnectLoseTurn)));
        }

        /// <summary>
        /// Each player's emote lines, in its avatar's voice. The viewing player's own are never
        /// blocked. The other player's can be blocked by its BEAM account (the opponent's emote
        /// menu) where the social system runs, as it does once logged in; without it (an offline
        /// match) they are plain playmat lines too.
        /// </summary>
        void configureEmotes() {
            ReadOnlyAttributes self = Player1.Player;
            ReadOnlyAttributes other = Player2.Player;
            Player1.Player.Add(new cardinal.emotes.PlaymatEmoteData(self.GetAttribute(HydraAttributes.AvatarVoice)));
            if (Finder.TryFind<cardinal.src.social.provider.CardinalSocialProvider>() != null) {
                Player2.Player.Add(new cardinal.emotes.PlayerEmoteData(other.GetAttribute(HydraAttributes.AvatarVoice), other.GetAttribute(HydraAttributes.AssociatedBEAMAccount)));
            } else {
                Player2.Player.Add(new cardinal.emotes.PlaymatEmoteData(other.GetAttribute(HydraAttributes.AvatarVoice)));
            }
        }

        void introducePlayerEntity(MutablePlayerEntities player, EntityComponent entity) {
            LocalizableText name = entity.GetOne<NameData>().Value;
            if (entity.IsDeck()) {
                player.Deck = entity;
            } else if (entity.IsDiscard()) {
                player.Discard = entity;
            } else if (entity.IsHand()) {
                player.Hand = entity;
            } else if (entity.IsReactionPile()) {
                player.ReactionPile = entity;
            } else if (entity.IsSpellArea()) {
                player.SpellArea = entity;
            } else if (entity.IsLeftSupportArea()) {
                player.LeftSupportArea = entity;
            } else if (entity.IsRightSupportArea()) {
                player.RightSupportArea = entity;
            } else if (entity.IsLane1()) {
                player.Lane1 = entity;
            } else if (entity.IsLane2()) {
                player.Lane2 = entity;
            } else if (EntityUtil.IsSide(name, entity.EntityName)) {
                player.Side = entity;
            } else if (entity.IsRemoveFromGamePile()) {
                player.RemoveFromGamePile = entity;
            } else if (entity.IsShieldsPile()) {
                player.ShieldsPile = entity;
            } else if (EntityUtil.IsSurgeStart(name, entity.EntityName)) {
                player.SurgeStart = entity;
            } else if (entity.IsCreatedCardArea()) {
                player.CreatedCardArea = entity;
            } else if (entity.IsShield()) {
                if (player.Shields == null) {
                    player.Shields = new List<EntityComponent>();
                }
                if (!player.Shields.Contains(entity)) {
                    player.Shields.Add(entity);
                }
            }
        }

        /// <summary>
        /// An account that is not one of the two players throws.
        /// </summary>
        MutablePlayerEntities getPlayerEntities(AccountID player) {
            for (int i = 0; i < players.Length && i < playerAccountIDs.Length; i++) {
                if (playerAccountIDs[i] == player) {
                    return players[i];
                }
            }
            throw new Exception("Unexpected Player: " + player);
        }

        public PlayerEntities GetPlayerEntities(AccountID player) {
            return getPlayerEntities(player) == players[0] ? Player1 : Player2;
        }

        PlayerEntities getPlayerByIndex(int playerIndex) {
            switch (playerIndex) {
                case 0:
                    return Player1;
                case 1:
                    return Player2;
                default:
                    return null;
            }
        }

        public override EntityComponent GetPlayerByIndex(int playerIndex) {
            PlayerEntities player = getPlayerByIndex(playerIndex);
            return player == null ? null : player.Player;
        }

        /// <summary>
        /// An unknown pile name or player index gives null.
        /// </summary>
        public override EntityComponent GetPlayerPile(int playerIndex, string pileName) {
            PlayerEntities player = getPlayerByIndex(playerIndex);
            return player == null ? null : player.Get(EnumUtil.ParseOrDefault<PlayerPiles>(pileName, PlayerPiles.NONE));
        }

        public override EntityComponent GetPlaymatPile(string pileName) {
            switch (EnumUtil.ParseOrDefault<PlaymatPiles>(pileName, PlaymatPiles.NONE)) {
                case PlaymatPiles.PlaymatLane1:
                    return PlaymatLane1;
                case PlaymatPiles.PlaymatLane2:
                    return PlaymatLane2;
                case PlaymatPiles.PlayHistoryTray:
                    return PlayHistoryTray;
                case PlaymatPiles.PlaymatGem1:
                    return PlaymatGem1;
                case PlaymatPiles.PlaymatGem2:
                    return PlaymatGem2;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Null when there is no provider or its entities are not a card match's.
        /// </summary>
        public static HydraEntities Find() {
            EntitiesProvider provider = EntitiesProvider.Find();
            return provider == null ? null : provider.Entities as HydraEntities;
        }
    }
}
