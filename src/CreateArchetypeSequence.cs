/*
 * Scans a sequence's commands once at construction, keeping the first card-created effect, play,
 * draw, entity move, out-of-cards sequence and portal effect, and whether any random-card effect
 * is present. At execution it pushes those flags onto the found play and draw sequences. If the
 * created entity exists in match data, it registers as a render requester and steps a move of that
 * entity to the effect's source. It then runs every command in order, possibly swapping the
 * deck-bound move for a PresentCommand, and unregisters at the end. While registered, UpdateCards
 * marks the created card as not at rest.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.commands.effectCommands;
using cardinal.src.match.messages.effects;
using cardinal.src.match.sequences;
using cardinal.src.match.sequences.commands;
using solnerex.core;
using solnerex.core.archetypes;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using hydra.attributes;
using hydra.enums;
using hydra.match;
using hydra.match.commands;
using hydra.match.commands.sequences;
using hydra.match.messages;
using solnerex.core.match.commands.messageCommands;

public class CreateArchetypeSequence : CardinalSequence, IRenderRequester
{
	private readonly PortalCardEffect portalEffect;

	/// <summary>
	/// Not guarded like the other fields, so a later EntityIntroducedCommand overwrites an earlier
	/// one and the last one wins.
	/// </summary>
	public ArchetypeID CreatedCardArchID;
	private readonly CardCreatedEffect createdEffect;

	private readonly PlayCardSequence playCard;
	private readonly DrawSequence drawCard;
	private readonly EntityMovedCommand moveCard;
	private readonly OutOfCardsSequence outOfCards;
	private readonly bool IsRandomCard;
	public bool UseMultiPresent;
	/// <summary>
	/// Set in executeSequence and read by UpdateCards as the dictionary key for the card's
	/// visibility configuration.
	/// </summary>
	private EntityComponent createdCard;
	public bool AnimateMove;
	public bool PlayCardShouldPlaySummonSFX = true;
	/// <summary>
	/// Exposed through IRenderRequester.Layer.
	/// </summary>
	private int layer = 3;

	[SequenceCommandConstructor( "CreateArchetypeSequence" )]
	public CreateArchetypeSequence( SequenceID id, string name, IList<Command> sequence )
		: base( id, name, sequence )
	{
		for ( int i = 0 ; i < sequence.Count ; i++ )
		{
			Command command = sequence[i];
			// Only the first CardCreatedEffectCommand's effect is kept; its presence later marks
			// the played card as created.
			if ( createdEffect == null )
			{
				var effectCommand = command as CardCreatedEffectCommand;
				if ( effectCommand != null )
				{
					createdEffect = effectCommand.Effect;
				}
			}

			// One random-created effect anywhere in the list is enough to flag the whole sequence
			// as a random card.
			if ( !IsRandomCard && command is SequenceEffect<CardCreatedRandomEffect> )
			{
				IsRandomCard = true;
			}

			if ( playCard == null )
			{
				// The "as" cast gives null for other command types, so each of these fields stays
				// null until the first matching command is seen.
				playCard = command as PlayCardSequence;
			}

			if ( command is EntityIntroducedCommand )
			{
				CreatedCardArchID = ( command as EntityIntroducedCommand ).Attributes.GetAttribute<ArchetypeID>( HydraAttributes.ArchID )
																		   .Value;
			}

			if ( drawCard == null )
			{
				drawCard = command as DrawSequence;
			}

			if ( moveCard == null )
			{
				moveCard = command as EntityMovedCommand;
			}

			if ( outOfCards == null )
			{
				outOfCards = command as OutOfCardsSequence;
			}

			if ( portalEffect == null )
			{
				PortalCardEffectCommand portalEffectCommand = command as PortalCardEffectCommand;
				if ( portalEffectCommand != null )
				{
					portalEffect = portalEffectCommand.Effect;
				}
			}
		}
	}

	#region Overrides of CardinalSequence

	protected override IEnumerator executeSequence()
	{
		var matchData = HydraMatchData.Find();

		if ( playCard != null )
		{
			playCard.IsCreatedRandomCard = IsRandomCard;
			playCard.IsCreatedCard = createdEffect != null;
			playCard.ShouldPlaySummonSFX = PlayCardShouldPlaySummonSFX;
			if ( portalEffect != null )
			{
				playCard.PortalVFX = portalEffect;
			}
		}

		if ( drawCard != null )
		{
			drawCard.IsKnownCard = !IsRandomCard;
			if ( portalEffect != null )
			{
				drawCard.PortalVFX = portalEffect;
			}
		}

		bool doUnregister = false;
		createdCard = null;
		// The entity is looked up first, so registration and the pre-move happen only when it
		// exists; doUnregister records that, so the later Unregister pairs with this Register.
		if ( createdEffect != null && matchData.Entities.All.TryGetValue( createdEffect.EntityID, out createdCard ) )
		{
			doUnregister = true;
			Finder.FindOrThrow< RendererManager >()
				  .Register( this );
			// The created card is moved to the effect's Source before the sequence's own commands,
			// and its steps are yielded one by one.
			var moveCmd = new EntityMovedCommand( createdEffect.EntityID, createdEffect.Source );
			while ( moveCmd.MoveNext() )
			{
				yield return moveCmd.Current;
			}
		}

		for ( int i = 0 ; i < sequence.Count ; i++ )
		{
			Command command = sequence[i];
			// The move is replaced when AnimateMove is set, or when it goes into a deck, is not
			// the draw's own move (or there is no draw), and no out-of-cards sequence exists. For
			// example, a created card shuffled into a deck with no draw is presented first.
			if ( command == moveCard )
			{
				//provide present location for the animation
				if ( AnimateMove ||
					 ( EntityUtil.IsDeck( matchData.Entities.All[moveCard.DestinationID] ) &&
					 ( drawCard == null || moveCard.EntityID != drawCard.Move.EntityID ) &&
					 outOfCards == null ) )
				{
					EntityComponent moveCardEntity = matchData.Entities.All[moveCard.EntityID];
					CardPresentArea presentArea = getPresentArea( moveCardEntity, matchData );
					// The original move is handed to PresentCommand along with the chosen present
					// area and any portal effect.
					command = new PresentCommand( moveCardEntity, moveCard.DestinationID, presentArea, moveCard, portalEffect );
				}
			}

			// Each command, original or replaced, is stepped to completion before the next one
			// starts.
			while ( command.MoveNext() )
			{
				yield return command.Current;
			}
		}

		if ( doUnregister )
		{
			Finder.FindOrThrow< RendererManager >()
				  .Unregister( this );
		}
	}

	/// <summary>
	/// Player 1's cards go to Player1MultiPresent or Player1PresentRight; any other controller's
	/// cards go to Player2MultiPresent or PresentCenter, depending on UseMultiPresent.
	/// </summary>
	private CardPresentArea getPresentArea( EntityComponent entity, HydraMatchData matchData )
	{
		//we can change this to be data on the created card, if need be (like whether the created card should animate in the middle or not (in case of two created cards being generated)
		if ( entity.GetOne<ControllingPlayerData>()
			.ControllingPlayerID == matchData.Player1AccountID )
		{
			return UseMultiPresent ? matchData.Player1MultiPresent : matchData.Player1PresentRight;
		}
		else
		{
			return UseMultiPresent ? matchData.Player2MultiPresent : matchData.PresentCenter;
		}
	}

	#endregion

	void IRenderRequester.UpdateCards( IDictionary<DataComposition, VisibilityConfiguration> cards )
	{
		VisibilityConfiguration config;
		cardinal.renderer.configData.CardAnimationData animData;
		// Registration happens only after createdCard was found, so the key is set while this
		// requester is registered. If the card has animation data, it is flagged as not at rest.
		if ( cards.TryGetValue( createdCard, out config ) && config.TryGetOne( out animData ) )
		{
			animData.AtRest = false;
		}
	}

	int IRenderRequester.Layer => this.layer;
}
