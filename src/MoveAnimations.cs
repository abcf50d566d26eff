/*
 * Builds animation commands for cards moving between match areas. GetEndPoint maps entity ids or
 * present areas to MatchCurves endpoints. GetAnim chooses an animation from the card's type,
 * stats, rarity and keywords. It loads override configs from Resources for big, epic or guard
 * units and for epic supports, uses curve-based defaults otherwise, and runs any sounds in
 * parallel with the animation. GetStaggeredMove offsets several moves in time. Start fills match,
 * Curves and anims, which every builder relies on.
 */
using System;
using System.Collections.Generic;
using cardinal.match.commands;
using cardinal.src.match.curves;
using cardinal.src.match.effects;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.rendererManagement;
using hydra.match;
using UnityEngine;

/// <summary>
/// Guarantees the MatchCurves component that Start fetches with GetComponent.
/// </summary>
[RequireComponent( typeof( MatchCurves ) )]
public class MoveAnimations : MonoBehaviour
{
	/// <summary>
	/// Filled in Start and used by every endpoint lookup.
	/// </summary>
	private HydraMatchData match;
	private CardAnimations anims;

	public MatchCurves Curves
	{
		get;
		private set;
	}

	private void Start()
	{
		DataProvider.Get( out match );
		Curves = GetComponent<MatchCurves>();
		anims = CardAnimations.Get();
	}

	/// <summary>
	/// Each move starts stagger seconds after the previous one; with a stagger of 0.1 and three
	/// moves, the offsets are 0, 0.1 and 0.2.
	/// </summary>
	public Command GetStaggeredMove( IList<CardAnimInfo> moves, float stagger, MatchCardLayer layer )
	{
		// The cards currently on the layer are sampled and passed along with the moves to
		// CardAnimations.
		var presentHandCards = SampleUtil.GetCards( layer );
		var toAnimate = new List<Tuple<DataComposition, AnimationClip, float>>();
		float stackedTime = 0;
		foreach ( CardAnimInfo move in moves )
		{
			var curve = Curves.GetCurve( move.Start, move.End );
			toAnimate.Add( new Tuple<DataComposition, AnimationClip, float>( move.Card,
				curve.Curve,
				stackedTime ) );
			stackedTime += stagger;
		}
		var movement = anims.GetStaggeredMove( layer, presentHandCards, toAnimate );
		return new PlayCardAnimation( movement );
	}

	///flavor is Guard, Big, Legendary etc. This is joined to start & end to get the resource in "Resources/SequenceOverrides"
	private Command getComeIntoPlay( string flavor, DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		// Enum values format by name, so flavor "Big" from Player1Hand to Player1Lane1 gives
		// "SequenceOverrides/BigPlayer1HandPlayer1Lane1".
		string name = string.Format( "SequenceOverrides/{0}{1}{2}", flavor, start, end );
		ComeIntoPlayConfig sequenceOverride = Resources.Load<ComeIntoPlayConfig>( name );
		// A missing config falls back to the default curve animation, whose sounds then come from
		// the curve instead.
		if ( sequenceOverride == null )
		{
			Debug.LogWarning( "Could not find ComeIntoPlayConfig for " + name );
			return getDefaultAnim( layer, card, start, end, out sounds );
		}
		else
		{
			Debug.Log( "Using ComeIntoPlayConfig: " + name );
		}

		var presentHandCards = SampleUtil.GetCards( layer );

		Command anim = new PlayCardAnimation( anims.GetMoveAnimation( layer, presentHandCards, card, sequenceOverride.Curve ) );
		sounds = sequenceOverride.Sounds;

		Command addedEffect = null;
		if ( sequenceOverride.Effect != null )
		{
			// The config's effect is delayed by EffectDelay and run in parallel with the move, so
			// both start together.
			addedEffect = new PlayMatchEffect( sequenceOverride.Effect, card.GetOne<EntityComponent>() ).DelayFor( sequenceOverride.EffectDelay );
		}

		if ( addedEffect != null )
		{
			anim = new ExecuteParallel( anim, addedEffect );
		}

		return anim;
	}

	private PlayCardAnimation getDefaultAnim( MatchCardLayer layer, DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds )
	{
		var presentHandCards = SampleUtil.GetCards( layer );
		var curve = Curves.GetCurve( start, end );

		// Landing on the default clip is only warned about when the endpoints differ; a same-place
		// move may use it without a warning.
		if ( curve.Curve == anims.Default && start != end )
		{
			Debug.LogWarning( "[MoveAnim] Using default curve for endpoints[" + start + "] to [" + end + "]." );
		}
		AnimationClip clip = curve.Curve;
		// A null clip is logged and replaced with the default clip, so a clip is always passed on.
		if ( clip == null )
		{
			Debug.LogError( "Null curve for [" + start + "] to [" + end + "].", anims.gameObject );
			clip = anims.Default;
		}

		// Enchant-unit cards landing in a lane swap the curve's clip for the attachment clip of
		// their controlling side, but still take the curve's sounds.
		if ( EndPointUtil.IsLane( end ) )
		{
			if ( card.GetOne<HydraCardTypeData>()
						.CardType == hydra.enums.CardTypes.EnchantUnit )
			{
				clip = card.GetOne<ControllingPlayerData>()
							.ControlledByPlayer1 ? anims.PlayerAttachment : anims.OpponentAttachment;
			}
		}

		var playerAnim = anims.GetMoveAnimation( layer, presentHandCards, card, clip );

		sounds = curve.Sounds;

		return new PlayCardAnimation( playerAnim );
	}

	private Command getGuardAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		return getComeIntoPlay( "Guard", card, start, end, out sounds, layer );
	}

	private Command getLegendaryUnitAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		return getComeIntoPlay( "Legendary", card, start, end, out sounds, layer );
	}

	private Command getBigLegendaryUnitAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		return getComeIntoPlay( "BigLegendary", card, start, end, out sounds, layer );
	}

	private Command getBigUnitAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		return getComeIntoPlay( "Big", card, start, end, out sounds, layer );
	}

	private Command getLegendarySupportAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, out ICollection<string> sounds, MatchCardLayer layer )
	{
		// Uses the same "Legendary" flavor as legendary units, so both load the same resource for
		// a given pair of endpoints.
		return getComeIntoPlay( "Legendary", card, start, end, out sounds, layer );
	}

	public Command GetAnim( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end, MatchCardLayer layer )
	{
		ICollection<string> sounds;
		Command result;
		// Creatures entering a lane are checked in order: big (max health at least 7 or strength
		// at least 6), then epic, then the Guard keyword. For example, health 5 with strength 6
		// counts as big, and an epic big unit takes the BigLegendary override.
		if ( EndPointUtil.IsLane( end ) && card.GetOne<HydraCardTypeData>()
									.CardType == hydra.enums.CardTypes.Creature )
		{
			if ( card.GetOne<HydraHealth>()
					.Max >= 7 || card.GetOne<HydraStrength>()
									.Value >= 6 )
			{
				if ( card.GetOne<HydraRarityData>().Rarity == hydra.enums.Rarities.Epic )
				{
					result = getBigLegendaryUnitAnim( card, start, end, out sounds, layer );
				}
				else
				{
					result = getBigUnitAnim( card, start, end, out sounds, layer );
				}
			}
			else if ( card.GetOne<HydraRarityData>()
						.Rarity == hydra.enums.Rarities.Epic )
			{
				result = getLegendaryUnitAnim( card, start, end, out sounds, layer );
			}
			else if ( card.GetOne<HydraKeywordData>()
						.Has( hydra.enums.Keywords.Guard ) )
			{
				result = getGuardAnim( card, start, end, out sounds, layer );
			}
			else
			{
				// Confirmation is switched off only for moves from one lane to another.
				bool useConfirm = !( EndPointUtil.IsLane( start ) && EndPointUtil.IsLane( end ) ); //trying to confirm limiting to recorded blocks. (Only for blocks)
				// Ordinary creatures get the default move wrapped in HitTheMat.
				result = new HitTheMat( card, getDefaultAnim( layer, card, start, end, out sounds ), useConfirm );
			}
		}
		else
		{
			if ( EndPointUtil.IsSupportArea( end ) )
			{
				EntityComponent support = card.GetOne<EntityComponent>();
				// The player side comes from the support's parent, the area it sits in, not from
				// the card itself.
				bool isPlayer1 = support.Parent.GetOne<ControllingPlayerData>()
									.ControlledByPlayer1;
				Command anim;
				if ( card.GetOne<HydraRarityData>()
						.Rarity == hydra.enums.Rarities.Epic )
				{
					anim = getLegendarySupportAnim( card, start, end, out sounds, layer );
				}
				else
				{
					anim = getDefaultAnim( layer, card, start, end, out sounds );
				}
				// Support-area arrivals are wrapped in IncomingSupportCommand, using the epic
				// override or the default move.
				result = new hydra.match.commands.IncomingSupportCommand( anim, support, isPlayer1 );
			}
			else
			{
				result = getDefaultAnim( layer, card, start, end, out sounds );
			}
		}

		// Every branch above sets sounds through its out parameter. Each sound becomes a
		// PlaySoundCommand that runs in parallel with the animation; with no sounds, the animation
		// is returned unwrapped.
		if ( sounds.Count > 0 )
		{
			var cmds = new List<Command>();
			foreach ( string sound in sounds )
			{
				cmds.Add( new hydra.match.commands.PlaySoundCommand( sound ) );
			}
			cmds.Add( result );

			result = new ExecuteParallel( cmds );
		}

		return result;
	}

	/// <summary>
	/// The start is read from the entity's parent at call time, so it gives the origin only while
	/// the move has not yet been applied.
	/// </summary>
	public void GetEndPoints( EntityMovedCommand move, out MatchCurves.EndPoint? start, out MatchCurves.EndPoint? end )
	{
		var entity = match.Entities.All[move.EntityID];

		start = GetEndPoint( entity.Parent.EntityID );
		end = GetEndPoint( move.DestinationID );
	}

	public MatchCurves.EndPoint? GetEndPoint( EntityID entityID )
	{
		// Starts as null, so ids that match no zone and belong to no card come back null.
		MatchCurves.EndPoint? endpoint = null, noValue = null;

		endpoint = noValue;
		if ( entityID == match.Entities.Player1.Deck.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Deck;
		}
		else if ( entityID == match.Entities.Player1.Discard.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Discard;
		}
		else if ( entityID == match.Entities.Player1.Hand.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Hand;
		}
		else if ( entityID == match.Entities.Player1.Lane1.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Lane1;
		}
		else if ( entityID == match.Entities.Player1.Lane2.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Lane2;
		}
		else if ( entityID == match.Entities.Player1.ReactionPile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1ReactionPile;
		}
		else if ( entityID == match.Entities.Player1.LeftSupportArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1LeftSupportArea;
		}
		else if ( entityID == match.Entities.Player1.RightSupportArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1RightSupportArea;
		}
		else if ( entityID == match.Entities.Player1.Player.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1Avatar;
		}
		else if ( entityID == match.Entities.Player2.Deck.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Deck;
		}
		else if ( entityID == match.Entities.Player2.Discard.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Discard;
		}
		else if ( entityID == match.Entities.Player2.Hand.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Hand;
		}
		else if ( entityID == match.Entities.Player2.Lane1.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Lane1;
		}
		else if ( entityID == match.Entities.Player2.Lane2.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Lane2;
		}
		else if ( entityID == match.Entities.Player2.ReactionPile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2ReactionPile;
		}
		else if ( entityID == match.Entities.Player2.LeftSupportArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2LeftSupportArea;
		}
		else if ( entityID == match.Entities.Player2.RightSupportArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2RightSupportArea;
		}
		else if ( entityID == match.Entities.Player2.Player.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2Avatar;
		}
		else if ( entityID == match.Entities.Player1.RemoveFromGamePile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1RemoveFromGamePile;
		}
		else if ( entityID == match.Entities.Player2.RemoveFromGamePile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2RemoveFromGamePile;
		}
		else if ( entityID == match.Entities.Player1.SurgeStartPile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1SurgeStart;
		}
		else if ( entityID == match.Entities.Player2.SurgeStartPile.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2SurgeStart;
		}
		else if ( entityID == match.Entities.Player1.CreatedCardArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player1CreatedCardArea;
		}
		else if ( entityID == match.Entities.Player2.CreatedCardArea.EntityID )
		{
			endpoint = MatchCurves.EndPoint.Player2CreatedCardArea;
		}
		else
		{
			// An id matching no known zone is looked up directly. A card resolves recursively to
			// wherever its parent sits, and that chain ends at a zone or at a non-card, which logs
			// an error and yields null.
			var one = match.Entities.All[entityID];
			if ( EntityUtil.IsCard( one ) )
			{
				endpoint = GetEndPoint( one.Parent.EntityID );
			}
			else
			{
				Debug.LogError( "Could not find EndPoint for entity: " + one.GetOne<solnerex.core.data.NameData>()
										.Name );
			}
		}

		return endpoint;
	}

	public MatchCurves.EndPoint? GetEndPoint( CardPresentArea presentArea )
	{
		// Center and ScreenCenter both map to PresentCenter; any unlisted area logs an error and
		// returns null.
		switch ( presentArea.GetArea() )
		{
			case CardPresentArea.Area.Center:
			case CardPresentArea.Area.ScreenCenter:
				return MatchCurves.EndPoint.PresentCenter;
			case CardPresentArea.Area.Player1Left:
				return MatchCurves.EndPoint.Player1PresentLeft;
			case CardPresentArea.Area.Player1Right:
				return MatchCurves.EndPoint.Player1PresentRight;
			case CardPresentArea.Area.Player2Left:
				return MatchCurves.EndPoint.Player2PresentLeft;
			case CardPresentArea.Area.Player2Right:
				return MatchCurves.EndPoint.Player2PresentRight;
			case CardPresentArea.Area.Player1MultiPresent:
				return MatchCurves.EndPoint.Player1MultiPresent;
			case CardPresentArea.Area.Player2MultiPresent:
				return MatchCurves.EndPoint.Player2MultiPresent;
			default:
				Debug.LogError( "No endpoint for present area:" + presentArea.GetArea() );
				return null;
		}
	}

	public static MoveAnimations Find()
	{
		return Finder.FindOrThrow<MoveAnimations>();
	}

	/// <summary>
	/// Describes one card's move from Start to End, as consumed by GetStaggeredMove.
	/// </summary>
	public struct CardAnimInfo
	{
		public DataComposition Card;
		public MatchCurves.EndPoint Start;
		public MatchCurves.EndPoint End;

		public CardAnimInfo( DataComposition card, MatchCurves.EndPoint start, MatchCurves.EndPoint end )
		{
			Card = card;
			Start = start;
			End = end;
		}
	}
}
