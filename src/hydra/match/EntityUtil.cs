using solnerex.core.data.composition;

using solnerex.core.localization;
using solnerex.core.match;

namespace hydra.match {
    /// <summary>
    /// Static classification helpers for entities. Most tests compare the entity's EntityName with
    /// a known class string; play-area tests also compare the NameData localization ID. Each entity
    /// extension null-guards, reads the NameData text through getNameDataLoc and delegates to a
    /// (name, entityName) overload that calls IsPlayArea with the required ID. Extra helpers cover
    /// playmat lanes, shields, attack-effect targets and match curve endpoints.
    /// </summary>
    public static class EntityUtil
	{
		public const string FIELD_LANE_FLAVOR = "default";
		public const string COVER_LANE_FLAVOR = "Cover";

		/// <summary>
		/// Used by IsRingArea as the NameData ID to match, not as an entity class name.
		/// </summary>
		public const string RingAreaClass = "ringArea";

		#region PlayArea Class checks
		
		/// <summary>
		/// One of the two class names IsPlayArea accepts, together with hydraPlayAreaClass.
		/// </summary>
		public const string playAreaClass = "com.sylevia.game.core.PlayArea";
		private const string hydraPlayAreaClass = "com.sylevia.hydra.rules.entities.HydraPlayArea";
		private const string playerClass = "com.sylevia.hydra.rules.entities.HydraPlayerEntity";
		private const string playmatClass = "com.sylevia.hydra.rules.entities.HydraPlayMat";
		private const string playmatShield = "com.sylevia.hydra.rules.entities.ShieldEntity";
		private const string playmatCard = "com.sylevia.hydra.rules.entities.Playable";
		private const string playmatLane = "com.sylevia.hydra.rules.entities.LaneEntity";
		private const string spellArea = "com.sylevia.hydra.rules.entities.SpellArea";
		private const string playHistoryTray = "com.sylevia.hydra.rules.entities.PlayHistoryTray";
		private const string laneGem = "com.sylevia.hydra.rules.entities.LaneGem";
		
		#endregion

		/// <summary>
		/// Returns null when the entity has no NameData, which makes every IsPlayArea-based check
		/// false.
		/// </summary>
		private static LocalizableText getNameDataLoc(this EntityComponent entity)
		{
			LocalizableText loc = null;
			solnerex.core.data.NameData data;
			if(entity.TryGetOne<solnerex.core.data.NameData>(out data))
			{
				loc = data.Value;
			}
			return loc;
		}

		#region Player Entity checks

		public static bool IsPlayer(this EntityComponent entity)
		{
			return entity != null && IsPlayer(entity.EntityName);
		}

		public static bool IsPlayer(string entityName)
		{
			// An exact, case-sensitive string comparison.
			return entityName == playerClass;
		}

		#endregion


		#region Play Area checks

		public static bool IsPlayArea(this EntityComponent entity)
		{
			// Passing an empty desired name matches any named play area, whatever its ID.
			return entity != null && IsPlayArea(entity.getNameDataLoc(), entity.EntityName, string.Empty);
		}

		public static bool IsPlayArea(LocalizableText name, string entityName, string desiredName)
		{
			// Rule: name and its ID must be non-null, desiredName must be non-null, and an empty
			// desiredName matches any ID. Example: ID "hand", class hydraPlayAreaClass, desired
			// "deck" gives false; desired "hand" gives true.
			bool result = false;
			if (name != null && name.ID != null)
			{
				if (desiredName.Length == 0 || name.ID == desiredName)
				{
					result = entityName == playAreaClass || entityName == hydraPlayAreaClass;
				}
			}
			return result;
		}

		#endregion


		#region Deck checks

		public static bool IsDeck(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "deck");
		}

		public static bool IsDeck(this EntityComponent entity)
		{
			return entity != null && IsDeck(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Discard checks

		public static bool IsDiscard(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "discard");
		}

		public static bool IsDiscard(this EntityComponent entity)
		{
			return entity != null && IsDiscard(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Hand checks

		public static bool IsHand(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "hand");
		}

		public static bool IsHand(this EntityComponent entity)
		{
			return entity != null && IsHand(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Support Area checks

		public static bool IsLeftSupportArea(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "leftEnchantmentArea");
		}

		public static bool IsRightSupportArea(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "rightEnchantmentArea");
		}

		public static bool IsLeftSupportArea(this EntityComponent entity)
		{
			return entity != null && IsLeftSupportArea(entity.getNameDataLoc(), entity.EntityName);
		}

		public static bool IsRightSupportArea(this EntityComponent entity)
		{
			return entity != null && IsRightSupportArea(entity.getNameDataLoc(), entity.EntityName);
		}

		public static bool IsSupportArea(LocalizableText name, string entityName)
		{
			// True for either the left or the right enchantment area ID.
			return IsLeftSupportArea(name, entityName) || IsRightSupportArea(name, entityName);
		}

		public static bool IsSupportArea(this EntityComponent entity)
		{
			return entity != null && IsSupportArea(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Lane Area checks

		public static bool IsLane(LocalizableText name, string entityName)
		{
			// Covers "fieldLane" through IsLane1 and "shadowLane" through IsLane2; a ring area is
			// not counted as a lane.
			return IsLane1(name, entityName) || IsLane2(name, entityName);
		}

		public static bool IsLane1(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "fieldLane");
		}

		public static bool IsLane2(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "shadowLane");
		}

		public static bool IsRingArea(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, RingAreaClass);
		}

		public static bool IsLane(this EntityComponent entity)
		{
			return entity != null && IsLane(entity.getNameDataLoc(), entity.EntityName);
		}

		public static bool IsLane1(this EntityComponent entity)
		{
			return entity != null && IsLane1(entity.getNameDataLoc(), entity.EntityName);
		}

		public static bool IsLane2(this EntityComponent entity)
		{
			return entity != null && IsLane2(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Side checks

		/// <summary>
		/// No entity overload exists; callers pass the name and class themselves.
		/// </summary>
		public static bool IsSide(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "side");
		}
	
		#endregion


		#region Playmat checks

		public static bool IsPlaymatLane(this EntityComponent entity)
		{
			// Playmat checks compare only the class name and ignore NameData.
			return entity != null && entity.EntityName == playmatLane;
		}

		public static bool IsPlaymatGem(this EntityComponent entity)
		{
			return entity != null && entity.EntityName == laneGem;
		}

		public static bool IsPlayHistoryTray(this EntityComponent entity)
		{
			return entity != null && entity.EntityName == playHistoryTray;
		}

		public static bool IsPlaymatLane1(this EntityComponent entity)
		{
			bool result = false;
			PlaymatLaneData data;
			if(IsPlaymatLane(entity) &&  entity.TryGetOne<PlaymatLaneData>(out data))
			{
				hydra.enums.Areas? lane = data.Lane;
				// True only when the entity is a playmat lane, has PlaymatLaneData, and Lane is
				// Left; a null Lane gives false.
				result = lane == hydra.enums.Areas.Left && lane != null;
			}
			return result;
		}

		public static bool IsPlaymatLane2(this EntityComponent entity)
		{
			bool result = false;
			PlaymatLaneData data;
			if (IsPlaymatLane(entity) && entity.TryGetOne<PlaymatLaneData>(out data))
			{
				hydra.enums.Areas? lane = data.Lane;
				// Mirrors IsPlaymatLane1 for the Right lane.
				result = lane == hydra.enums.Areas.Right && lane != null;
			}
			return result;
		}

		#endregion


		#region Remove From Game Pile

		public static bool IsRemoveFromGamePile(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "removeFromGamePile");
		}

		public static bool IsRemoveFromGamePile(this EntityComponent entity)
		{
			// Unlike most entity overloads, this one and IsShieldsPile read entity members without
			// a null guard, so entity must be non-null.
			return IsRemoveFromGamePile(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Shields

		public static bool IsShieldsPile(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "shieldsPile");
		}

		public static bool IsShieldsPile(this EntityComponent entity)
		{
			return IsShieldsPile(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Reaction

		public static bool IsReactionPile(LocalizableText name, string entityName)
		{
			// Matches the NameData ID "prophecyPile".
			return IsPlayArea(name, entityName, "prophecyPile");
		}

		public static bool IsReactionPile(this EntityComponent entity)
		{
			return entity != null && IsReactionPile(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion

		#region Spell Area

		public static bool IsSpellArea(LocalizableText name, string entityName)
		{
			// The ID comparison is case-sensitive, so only "SpellArea" matches.
			return IsPlayArea(name, entityName, "SpellArea");
		}

		public static bool IsSpellArea(this EntityComponent entity)
		{
			return entity != null && IsSpellArea(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion

		#region Surge

		public static bool IsSurgeStart(LocalizableText name, string entityName)
		{
			// Tests only the NameData ID; entityName is ignored and no play-area class is
			// required.
			return name != null && name.ID == "clientSidePile.surgeStart";
		}

		#endregion

		#region Created Card  Area

		public static bool IsCreatedCardArea(LocalizableText name, string entityName)
		{
			return IsPlayArea(name, entityName, "createdCardArea");
		}

		public static bool IsCreatedCardArea(this EntityComponent entity)
		{
			return entity != null && IsCreatedCardArea(entity.getNameDataLoc(), entity.EntityName);
		}

		#endregion


		#region Card checks

		public static bool IsShield(this EntityComponent entity)
		{
			return entity != null && entity.EntityName == playmatShield;
		}

		public static void SanitizeAttackEffect(ref EntityComponent entity)
		{
			// Redirects a shield to its grandparent through the ref parameter, so the caller's
			// variable changes. A shield must have both a parent and a grandparent.
			if (IsShield(entity))
				entity = entity.Parent.Parent;
		}

		public static bool IsCard(this EntityComponent entity)
		{
			// An entity counts as a card if it is one itself, if it is a non-shield child of a
			// play area, or if its parent is a card. entity must be non-null because Parent is
			// read.
			return CardUtil.IsCard(entity) || (IsPlayArea(entity.Parent) && IsShield(entity) == false) || CardUtil.IsCard(entity.Parent);
		}

		#endregion
	

		#region EndPoint checks

		public static bool IsCreatedCardArea(this MatchCurves.EndPoint point)
		{
			// True for the created-card area of either player.
			return point == MatchCurves.EndPoint.Player1CreatedCardArea || point == MatchCurves.EndPoint.Player2CreatedCardArea;
		}

		public static bool IsSupportArea(this MatchCurves.EndPoint point)
		{
			// True for all four support-area endpoints: left and right for each player.
			return point == MatchCurves.EndPoint.Player1LeftSupportArea || point == MatchCurves.EndPoint.Player1RightSupportArea
				|| point == MatchCurves.EndPoint.Player2LeftSupportArea || point == MatchCurves.EndPoint.Player2RightSupportArea;
		}

		#endregion
	}
}
