/*
 * Classifies an entity as a place on the table, such as the deck, the pond, or a player's hand,
 * lantern pile or dedication pile, from substrings of its name. It walks up to parent entities
 * when the entity itself does not decide. Player seats are numbered by each player's orientation
 * offset from Player1, so Player1 is always seat 0.
 */
using System;
using solnerex.core;
using solnerex.core.data;
using solnerex.core.match;
using zen.data;
using zen.match;

namespace zen.src.match
{
	public static class ZenEndPoints
	{
		public enum EndPoint
		{
			Deck,
			Bank,
			Pond,
			Dedications,
			Playmat,

			/// <summary>
			/// Each player has a block of ten values: the hand at the block's start, lanterns one
			/// above it, dedications three above and the player four above.
			/// </summary>
			Player1Hand = 10,
			Player1Lanterns,
			Player1Dedications = 13,
			Player1,
			Player2Hand = 20,
			Player2Lanterns,
			Player2Dedications = 23,
			Player2,
			Player3Hand = 30,
			Player3Lanterns,
			Player3Dedications = 33,
			Player3,
			Player4Hand = 40,
			Player4Lanterns,
			Player4Dedications = 43,
			Player4

		}

		private static int RelativeOrientation(EntityComponent player)
		{
			ZenMatchData matchData = Finder.FindOrThrow<ZenMatchData>();
		    PlayerData playerData;
			if (player.TryGetOne(out playerData))
			{
				// With orientations 0 to 3, adding 4 keeps the result from going negative. For
				// example, orientation 1 against Player1's 3 gives (1 - 3 + 4) % 4 = 2, which maps
				// to Player3.
				int relativeOrientation = ((playerData.Orientation - matchData.Entities.Player1.Player.GetOne<PlayerData>().Orientation) + 4) % 4;
				return relativeOrientation;
			}
		    // -1 marks an entity without player data and sends callers to their fallback branch.
		    return -1;
		}

		public static EndPoint EndPointFor(EntityID entityID)
		{
			EntityComponent component = Finder.FindOrThrow<ZenMatchData>().Entities[entityID];
			return EndPointFor(component);
		}

		public static EndPoint EndPointFor(EntityComponent entity)
		{
			string name = entity.GetOne<NameData>().UnlocalizedName;
		    // An entity with no unlocalised name takes its parent's endpoint.
		    if (name == null)
		    {
		        return EndPointFor(entity.Parent);
		    }

            if (name.Contains("deck"))
		    {
		        return EndPoint.Deck;
		    }
		    if (name.Contains("board"))
		    {
		        return EndPoint.Pond;
		    }
		    if (name.Contains("hand"))
		    {
		        // A hand must belong directly to a player. Unlike the piles below, it has no
		        // shared fallback, so it throws.
		        switch (RelativeOrientation(entity.Parent))
		        {
		            case 0:
		                return EndPoint.Player1Hand;
		            case 1:
		                return EndPoint.Player2Hand;
		            case 2:
		                return EndPoint.Player3Hand;
		            case 3:
		                return EndPoint.Player4Hand;
		            default:
		                throw new Exception("Couldn't get endpoint for entity with no understood parents");
		        }
		    }
		    if (name.Contains("dedication_pile"))
		    {
		        switch (RelativeOrientation(entity.Parent))
		        {
		            case 0:
		                return EndPoint.Player1Dedications;
		            case 1:
		                return EndPoint.Player2Dedications;
		            case 2:
		                return EndPoint.Player3Dedications;
		            case 3:
		                return EndPoint.Player4Dedications;
		            default:
		                return EndPoint.Dedications;
		        }
		    }
		    if (name.Contains("lantern_pile"))
		    {
		        switch (RelativeOrientation(entity.Parent))
		        {
		            case 0:
		                return EndPoint.Player1Lanterns;
		            case 1:
		                return EndPoint.Player2Lanterns;
		            case 2:
		                return EndPoint.Player3Lanterns;
		            case 3:
		                return EndPoint.Player4Lanterns;
		            default:
		                return EndPoint.Bank;
		        }
		    }
		    // When no container name matched, the entity itself may be a player. Otherwise its
		    // parents are tried until one resolves or the chain runs out.
		    switch (RelativeOrientation(entity))
		    {
		        case 0:
		            return EndPoint.Player1;
		        case 1:
		            return EndPoint.Player2;
		        case 2:
		            return EndPoint.Player3;
		        case 3:
		            return EndPoint.Player4;
		        default:
		            if (entity.Parent != null)
		            {
		                return EndPointFor(entity.Parent);
		            }
		            break;
		    }
		    throw new Exception("Couldn't get endpoint for entity with no understood parents");
		}
	}
}
