/*
 * Runs a come-into-play command list in order, recording the first entity-moved and the first
 * entity-introduced command at construction. IsEpicIntro reads the rarity from that intro's
 * attributes. Once the intro command has finished stepping, the sound pack for the introduced
 * entity is preloaded before later commands run.
 */
using System.Collections;
using System.Collections.Generic;
using cardinal.src.match.sequences;
using solnerex.core.commands;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.sequence;
using hydra.attributes;
using hydra.enums;
using hydra.match;

namespace hydra.match.commands.sequences
{
	public class ComeIntoPlaySequence : CardinalSequence
	{
		public readonly EntityMovedCommand PrimaryMove;
		public readonly EntityIntroducedCommand PrimaryIntro;

		[SequenceCommandConstructor( "ComeIntoPlay" )]
		public ComeIntoPlaySequence( SequenceID id, string name, IList<Command> sequence )
			: base( id, name, sequence )
		{
			foreach ( Command command in sequence )
			{
				if ( PrimaryMove == null )
				{
					PrimaryMove = command as EntityMovedCommand;
				}
				if ( PrimaryIntro == null )
				{
					PrimaryIntro = command as EntityIntroducedCommand;
				}
			}
		}

		public bool IsEpicIntro
		{
			get
			{
				Rarities? rarity = null;
				if ( PrimaryIntro != null )
				{
					rarity = PrimaryIntro.Attributes.GetAttribute<Rarities?>( HydraAttributes.HydraRarity ).Value;
				}
				// False when there is no intro command or its rarity attribute holds no value.
				return rarity.HasValue && rarity.Value == Rarities.Epic ;
			}
		}

		#region Overrides of CardinalSequence

		protected override IEnumerator executeSequence()
		{
			foreach ( Command command in sequence )
			{
				foreach ( object step in command )
				{
					yield return step;
				}
				
				if ( command == PrimaryIntro )
				{
					HydraCardSoundPack.Preload( PrimaryIntro.EntityID );
				}
			}
		}

		#endregion
	}
}
