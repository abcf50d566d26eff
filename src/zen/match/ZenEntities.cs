/*
 * Sorts a match's entities into named slots: the playmat's shared lantern, dedication and
 * tile-deck piles, plus each player's own piles. Create builds one player slot per account ID,
 * then calls initialize with the serialized playmat. After that it attaches player-level data to
 * each player. The add and introduce hooks attach card data and record each entity in its slot.
 * Mutable player slots and their PlayerEntities wrappers share array indexes with the account ID
 * list, so a player's index is the same everywhere.
 */
using System;
using System.Collections.Generic;
using solnerex.core.account;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core.match;
using solnerex.core.match.data;
using solnerex.core.match.messages;
using solnerex.core.util;
using UnityEngine;
using zen.attributes;
using zen.data;
using zen.enums;
using zen.src.match.data;
using cardinal.cards.data;
using cardinal.match.data;

namespace zen.match {
	public class ZenEntities : Entities {
		readonly AccountID player1AccountID;
		/// <summary>
		/// Copy of the constructor's account ID list; index i here matches players[i] and
		/// Players[i].
		/// </summary>
		readonly AccountID[] playerAccountIDs;
		public EntityComponent PlaymatBoard { get; private set; }
		public EntityComponent PlaymatLanternsWhite { get; private set; }
		public EntityComponent PlaymatLanternsBlue { get; private set; }
		public EntityComponent PlaymatLanternsRed { get; private set; }
		public EntityComponent PlaymatLanternsGreen { get; private set; }
		public EntityComponent PlaymatLanternsBlack { get; private set; }
		public EntityComponent PlaymatLanternsOrange { get; private set; }
		public EntityComponent PlaymatLanternsPurple { get; private set; }
		public EntityComponent PlaymatLanternsWild { get; private set; }
		public EntityComponent PlaymatDedicationsOneOfEach { get; private set; }
		public EntityComponent PlaymatDedicationsThreePair { get; private set; }
		public EntityComponent PlaymatDedicationsFourOfAKind { get; private set; }
		public EntityComponent PlaymatDedicationsFullHouse { get; private set; }
		public EntityComponent PlaymatDedicationsFiveOfAKind { get; private set; }
		public EntityComponent PlaymatDedicationsFiveUnique { get; private set; }
		public EntityComponent PlaymatTileDeck { get; private set; }

		readonly MutablePlayerEntities player1;
		public readonly PlayerEntities Player1;
		/// <summary>
		/// Filled by introduce; Players holds a PlayerEntities wrapper around each of these at the
		/// same index.
		/// </summary>
		readonly MutablePlayerEntities[] players;
		public readonly PlayerEntities[] Players;
		/// <summary>
		/// When true, add and introduce also report each entity to EntityLogger.
		/// </summary>
		bool verboseLogging = false;

		protected ZenEntities(List<AccountID> playerAccountIDs, bool verboseLogging) {
			this.verboseLogging = verboseLogging;
			// Reading index 0 means an empty account list throws here, so there is always a first
			// player.
			player1AccountID = playerAccountIDs[0];
			this.playerAccountIDs = playerAccountIDs.ToArray();

			players = new MutablePlayerEntities[playerAccountIDs.Count];
			Players = new PlayerEntities[playerAccountIDs.Count];
			// Each wrapper is built over its mutable slot, so the slots filled later by introduce
			// are the ones these wrappers hold.
			for (int i = 0; i < playerAccountIDs.Count; i++) {
				players[i] = new MutablePlayerEntities();
				Players[i] = new PlayerEntities(players[i]);
			}
			player1 = players[0];
			Player1 = Players[0];
		}

		public static ZenEntities Create(List<AccountID> playerAccountIDs, SerializedEntity playmat, bool verboseLogging) {
			var result = new ZenEntities(playerAccountIDs, verboseLogging);
			result.initialize(playmat);
			// configurePlayerEntities reads each player's Player entity and the playmat's
			// PlaymatActivePlayer, both of which introduce assigns. This loop therefore has to run
			// once those are in place.
			for (int i = 0; i < playerAccountIDs.Count; i++) {
				result.configurePlayerEntities(playerAccountIDs[i], result.Players[i]);
			}
			
			return result;
		}

		/// <summary>
		/// Finds the mutable slot whose Player is the given entity, stopping at the first match. A
		/// null argument, or an entity that introduce never registered as a player, throws.
		/// </summary>
		MutablePlayerEntities playerToPlayerEntities(EntityComponent player) {
			if (player == null) {
				throw new ArgumentNullException();
			}
			MutablePlayerEntities result = null;
			foreach (var p in players) {
				if (p.Player == player) {
					result = p;
					break;
				}
			}

			if (result == null) {
				throw new Exception("Unexpected Player.");
			}
			return result;
		}

        /// <summary>
        /// Searches the mutable slots but returns the public wrapper at the same index, which works
        /// because players and Players are parallel arrays.
        /// </summary>
        public PlayerEntities PlayerToPlayerEntities(EntityComponent player) {
            if (player == null)
            {
                throw new ArgumentNullException();
            }
            PlayerEntities result = null;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i].Player == player)
                {
                    result = Players[i];
                    break;
                }
            }

            if (result == null)
            {
                throw new Exception("Unexpected Player.");
            }
            return result;
        }

        /// <summary>
        /// There is no break, so if an account ID appeared twice the last matching slot would be
        /// returned. An ID not in the list throws with the ID in the message.
        /// </summary>
        MutablePlayerEntities getPlayerEntities(AccountID player) {
			if (player == null) {
				throw new ArgumentNullException();
			}
			MutablePlayerEntities result = null;
			for (int i = 0; i < players.Length; i++) {
				if (playerAccountIDs[i] == player) {
					result = players[i];
				}
			}
			
			if (result == null) {
				throw new Exception("Unexpected Player: " + player);
			}
			return result;
		}

        /// <summary>
        /// Public counterpart of getPlayerEntities; it returns the wrapper at the matching index,
        /// with the same last-match and throw behaviour.
        /// </summary>
        public PlayerEntities GetPlayerEntities(AccountID player) {
            if (player == null) {
                throw new ArgumentNullException();
            }
            PlayerEntities result = null;
            for (int i = 0; i < Players.Length; i++) {
                if (playerAccountIDs[i] == player) {
                    result = Players[i];
                }
            }

            if (result == null) {
                throw new Exception("Unexpected Player: " + player);
            }
            return result;
        }

        /// <summary>
        /// Attaches card data as each entity is added. The IsCard test shares the first branch, so
        /// any entity it accepts gets the water-tile configuration, even if a later test would also
        /// match. Entities matching no test get no card data.
        /// </summary>
        protected override void add(EntityComponent entity) {
			if (EntityUtil.IsCard(entity) || EntityUtil.IsWaterTileCard(entity)) {
				configureWaterTileCard (entity);
			} else if (EntityUtil.IsDedicationCard(entity)) {
				configureDedicationCard (entity);
			} else if (EntityUtil.IsLanternCard(entity)) {
				configureLanternCard (entity);
			}
            if (verboseLogging)
            {
                // A root entity has no parent, so null is logged as its parent ID.
                var parentID = (entity.Parent != null) ? entity.Parent.EntityID : null;
                EntityLogger.AddEntity(entity.EntityID, parentID);
            }
		}

		/// <summary>
		/// Places each introduced entity by its position in the tree. The playmat itself gets its
		/// data, its direct children fill the shared pile properties, children of a player entity
		/// go to that player's slots, and other cards get water-tile data.
		/// </summary>
		protected override void introduce(EntityComponent entity, IHasAttributes attributes) {
			if (entity == Playmat) { 
				configurePlaymat (Playmat);
			} else if (entity.Parent == Playmat) {
				if (EntityUtil.IsPlayer (entity)) {
					// The player slot is chosen by the entity's owning player ID, so that ID must
					// be in the constructor's account list or getPlayerEntities throws.
					MutablePlayerEntities player = getPlayerEntities (entity.OwningPlayerID);
					player.Player = entity;
				} else if (EntityUtil.IsLanternPileBlack (entity)) {
					PlaymatLanternsBlack = entity;
				} else if (EntityUtil.IsLanternPileBlue (entity)) {
					PlaymatLanternsBlue = entity;
				} else if (EntityUtil.IsLanternPileGreen (entity)) {
					PlaymatLanternsGreen = entity;
				} else if (EntityUtil.IsLanternPileOrange (entity)) {
					PlaymatLanternsOrange = entity;
				} else if (EntityUtil.IsLanternPilePurple (entity)) {
					PlaymatLanternsPurple = entity;
				} else if (EntityUtil.IsLanternPileRed (entity)) {
					PlaymatLanternsRed = entity;
				} else if (EntityUtil.IsLanternPileWhite (entity)) {
					PlaymatLanternsWhite = entity;
				} else if (EntityUtil.IsLanternPileRainbow (entity)) {
					PlaymatLanternsWild = entity;
				} else if (EntityUtil.IsDedicationPileFourOfAKind (entity)) {
					PlaymatDedicationsFourOfAKind = entity;
				} else if (EntityUtil.IsDedicationPileOneOfEach (entity)) {
					PlaymatDedicationsOneOfEach = entity;
				} else if (EntityUtil.IsDedicationPileThreePair (entity)) {
					PlaymatDedicationsThreePair = entity;
				} else if (EntityUtil.IsDedicationPileFullHouse (entity)) {
					PlaymatDedicationsFullHouse = entity;
				} else if (EntityUtil.IsDedicationPileFiveUnique (entity)) {
					PlaymatDedicationsFiveUnique = entity;
				} else if (EntityUtil.IsDedicationPileFiveOfAKind (entity)) {
					PlaymatDedicationsFiveOfAKind = entity;
				} else if (EntityUtil.IsTileDeckPile (entity)) {
					PlaymatTileDeck = entity;
				} else if (EntityUtil.IsBoard (entity)) {
					PlaymatBoard = entity;
				} else {
					throw new Exception("Unexpected child of Playmat: " + entity.EntityName + " id=" + entity.EntityID);
				}
			} else if (EntityUtil.IsPlayer (entity.Parent)) {
				introducePlayerEntity (entity, attributes);
			} else if (EntityUtil.IsCard (entity)) {
				configureWaterTileCard (entity);
			}
            if (verboseLogging)
            {
                EntityLogger.IntroduceEntity(entity, attributes);
            }
		}
			
		/// <summary>
		/// Files a child of a player entity into that player's slots. The parent must already have
		/// been registered as a Player by introduce, or playerToPlayerEntities throws.
		/// </summary>
		void introducePlayerEntity(EntityComponent entity, IHasAttributes attributes) {
			MutablePlayerEntities player = playerToPlayerEntities(entity.Parent);
			// The name is read before any test, although only the hand check uses it; the piles
			// are identified by EntityUtil type tests instead.
			LocalizableText name = attributes.GetAttribute<LocalizableText>(ZenAttributes.Name).Value;
			if (EntityUtil.IsDedicationPointPile(entity)) {
				player.PointPile = entity;
			} else if (EntityUtil.IsLanternPileBlack (entity)) {
				player.LanternsBlack = entity;
			} else if (EntityUtil.IsLanternPileBlue (entity)) {
				player.LanternsBlue = entity;
			} else if (EntityUtil.IsLanternPileGreen (entity)) {
				player.LanternsGreen = entity;
			} else if (EntityUtil.IsLanternPileOrange (entity)) {
				player.LanternsOrange = entity;
			} else if (EntityUtil.IsLanternPilePurple (entity)) {
				player.LanternsPurple = entity;
			} else if (EntityUtil.IsLanternPileRed (entity)) {
				player.LanternsRed = entity;
			} else if (EntityUtil.IsLanternPileWhite (entity)) {
				player.LanternsWhite = entity;
			} else if (EntityUtil.IsLanternPileRainbow (entity)) {
				player.LanternsWild = entity;
			} else if (EntityUtil.IsHand (name)) {
				player.Hand = entity;
			} else {
				throw new Exception("Unexpected child of Player: " + entity.EntityName 
					+ " id=" + entity.EntityID);
			}
		}

		/// <summary>
		/// Every entity gets a fresh attribute set built from ZenAttributes.Definitions. Its base
		/// composition reads those attributes, such as Name and ControllingPlayer.
		/// </summary>
		protected override EntityComponent createEntity(EntityID id, AccountID owningPlayerID, EntityComponent parent) {
			EntityComponent entity = new EntityComponent (id, owningPlayerID, 
				new MutableAttributes (ZenAttributes.Definitions));
			ReadOnlyAttributes entityAttr = entity;
			new DataComposition (
				entity,
				new NameData (entityAttr.GetAttribute(ZenAttributes.Name)),
				new ControllingPlayerData (this, entityAttr.GetAttribute(ZenAttributes.ControllingPlayer)),
				new TriggeredComponent (),
				new OrientationOverrideData (),
				new SelectableData ()
			);
			return entity;
		}
		
		/// <summary>
		/// Gives the playmat its match-wide data. ExpansionRulesData reads the rule list and the
		/// flag for an expansion rule used this turn.
		/// </summary>
		void configurePlaymat(EntityComponent entity) {
			ReadOnlyAttributes entityAttr = entity;
			entity.Composition.Add(new ZenPlaymatData(entity)
			    ,new PlaymatActivePlayer()
				, new ExpansionRulesData(entityAttr.GetAttribute(ZenAttributes.RuleList), entityAttr.GetAttribute(ZenAttributes.UsedExpansionRuleThisTurn))
		    );
		}

		private void configurePlayerEntities(AccountID accountID, PlayerEntities player) {
			ReadOnlyAttributes playerAttr = player.Player;

			// Each player's PlayerIsActiveData is built from the playmat's PlaymatActivePlayer.
			// Score and player data read the player entity's attributes.
			var playerIsActive = new PlayerIsActiveData(Playmat.GetOne<PlaymatActivePlayer>());
			player.Player.Add(new PlayerScore(playerAttr), new PlayerData(playerAttr), playerIsActive);
		}

		/// <summary>
		/// Cards of every kind get CardImageData, plus one type-specific data component built from
		/// their attributes.
		/// </summary>
		static void configureWaterTileCard(EntityComponent entity) {
			ReadOnlyAttributes entityAttr = entity;
			entity.Add(new CardImageData(entity), new WaterTileData(entityAttr));
		}

		static void configureDedicationCard(EntityComponent entity) {
			ReadOnlyAttributes entityAttr = entity;
			entity.Add(new CardImageData(entity), new DedicationData(entityAttr));
		}

		static void configureLanternCard(EntityComponent entity) {
			ReadOnlyAttributes entityAttr = entity;
			entity.Add(new CardImageData(entity), new LanternData(entityAttr));
		}

		/// <summary>
		/// Only the upper bound is tested. For example, with two players, index 1 yields Players[1]
		/// and true, while index 2 yields null and false.
		/// </summary>
		bool tryGetPlayerByIndex(int playerIndex, out PlayerEntities player) {
			bool result = (playerIndex < Players.Length);
			if (result) {
				player = Players[playerIndex];
			} else {
				player = null;
			}
			return result;
		}

		/// <summary>
		/// Returns null for an index past the end. It can also return null for a player whose
		/// entity has not been introduced yet.
		/// </summary>
		public override EntityComponent GetPlayerByIndex(int playerIndex) {	
			EntityComponent player;
			PlayerEntities playerExtra;
			if (tryGetPlayerByIndex(playerIndex, out playerExtra)) {
				player = playerExtra.Player;
			} else {
				player = null;
			}
			return player;
		}

		/// <summary>
		/// True when id belongs to the full-house, five-unique or five-of-a-kind dedication pile.
		/// The null checks mean a pile not yet introduced never matches, so every id gives false
		/// before introduction.
		/// </summary>
		public bool IsEmperorDedicationPile(EntityID id) {
			bool result = 
				(PlaymatDedicationsFullHouse != null && id == PlaymatDedicationsFullHouse.EntityID)
				|| (PlaymatDedicationsFiveUnique != null && id == PlaymatDedicationsFiveUnique.EntityID)
				|| (PlaymatDedicationsFiveOfAKind != null && id == PlaymatDedicationsFiveOfAKind.EntityID);
			return result;
		}

		public override EntityComponent GetPlayerPile(int playerIndex, string pileName) {
			EntityComponent result;
			PlayerEntities playerExtra;
			if (tryGetPlayerByIndex(playerIndex, out playerExtra)) {
				// An unrecognised pile name parses to PlayerPiles.NONE, and that value is passed
				// to Get rather than being rejected here.
				result = playerExtra.Get(EnumUtil.ParseOrDefault<PlayerPiles>(pileName, PlayerPiles.NONE));
			} else {
				result = null;
			}
			return result;
		}

		public override EntityComponent GetPlaymatPile(string pileName) {
			EntityComponent result;
			// Unknown names parse to PlaymatPiles.NONE and fall to the default case, giving null.
			// A recognised name whose pile has not been introduced also yields null.
			switch (EnumUtil.ParseOrDefault<PlaymatPiles>(pileName, PlaymatPiles.NONE)) {
			case PlaymatPiles.DedicationPileFourOfAKind:
				result = PlaymatDedicationsFourOfAKind;
				break;
			case PlaymatPiles.DedicationPileOneOfEach:
				result = PlaymatDedicationsOneOfEach;
				break;
			case PlaymatPiles.DedicationPileThreePair:
				result = PlaymatDedicationsThreePair;
				break;
			case PlaymatPiles.DedicationPileFullHouse:
				result = PlaymatDedicationsFullHouse;
				break;
			case PlaymatPiles.DedicationPileFiveOfAKind:
				result = PlaymatDedicationsFiveOfAKind;
				break;
			case PlaymatPiles.DedicationPileFiveUnique:
				result = PlaymatDedicationsFiveUnique;
				break;
			case PlaymatPiles.LanternPileWhite:
				result = PlaymatLanternsWhite;
				break;
			case PlaymatPiles.LanternPileWild:
				result = PlaymatLanternsWild;
				break;
			case PlaymatPiles.LanternPileBlue:
				result = PlaymatLanternsBlue;
				break;
			case PlaymatPiles.LanternPileRed:
				result = PlaymatLanternsRed;
				break;
			case PlaymatPiles.LanternPileGreen:
				result = PlaymatLanternsGreen;
				break;
			case PlaymatPiles.LanternPileBlack:
				result = PlaymatLanternsBlack;
				break;
			case PlaymatPiles.LanternPileOrange:
				result = PlaymatLanternsOrange;
				break;
			case PlaymatPiles.LanternPilePurple:
				result = PlaymatLanternsPurple;
				break;
			case PlaymatPiles.TileDeck:
				result = PlaymatTileDeck;
				break;
			// The Tiles name maps to the board entity, not to a pile of its own.
			case PlaymatPiles.Tiles:
				result = PlaymatBoard;
				break;
			default:
				result = null;
				break;
			}
			return result;
		}

		/// <summary>
		/// Returns null when there is no provider, and also when the provider holds entities of
		/// another type, because of the as cast.
		/// </summary>
		public static ZenEntities Find() {
			EntitiesProvider provider = EntitiesProvider.Find();
			if (provider == null) {
				return null;
			} else {
				return (provider.Entities as ZenEntities);
			}
		}
	}

	/// <summary>
	/// Writable slots for one player's entities, filled in by ZenEntities.introduce and
	/// introducePlayerEntity. Outside code reads them through the PlayerEntities wrapper built over
	/// each instance.
	/// </summary>
	public class MutablePlayerEntities {
		public EntityComponent Hand { get; set; }
		public EntityComponent PointPile { get; set; }
		public EntityComponent TokenPile { get; set; }
		public EntityComponent LanternsWild { get; set; }
		public EntityComponent LanternsWhite { get; set; }
		public EntityComponent LanternsBlue { get; set; }
		public EntityComponent LanternsRed { get; set; }
		public EntityComponent LanternsGreen { get; set; }
		public EntityComponent LanternsBlack { get; set; }
		public EntityComponent LanternsOrange { get; set; }
		public EntityComponent LanternsPurple { get; set; }
		/// <summary>
		/// Set when the player entity itself is introduced. The player lookups compare against this
		/// value, so it must be set before any child of the player is filed.
		/// </summary>
		public EntityComponent Player { get; set; }
	}
}
