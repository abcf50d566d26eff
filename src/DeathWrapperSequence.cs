using System.Collections;
using System.Collections.Generic;
using cardinal.src;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using solnerex.core.rendererManagement;
using solnerex.core.rendererManagement.configData;
using System.Linq;

/// <summary>
/// Sequence that wraps multiple death sequences so that we animate all card movement
/// around the death at once instead of one by one.
/// </summary>
public class DeathWrapperSequence : CardinalSequence
{
	[SequenceCommandConstructor("DeathWrapper")]
	public DeathWrapperSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence) { }
	
	protected override IEnumerator executeSequence()
	{
		// All deaths are played in parallel, and the cards left behind slide together once
		// afterwards, not after each death.
		ReadOnlyVersionedMap<EntityID, EntityComponent> entities = DataProvider.Get<HydraMatchData>().Entities.All;
		
		//Find the DeathSequences and calculate what get carried along with them
		List<DataComposition> deadCards = new List<DataComposition>();
		List<Command> deaths = new List<Command>();
		foreach (Command command in sequence)
		{
			DeathSequence death = command as DeathSequence;
			if (death != null)
			{
				deaths.Add(death);
				EntityComponent deadEntity = entities[death.EntityID];
				deadCards.Add(deadEntity);
				// A dead card's child entities leave with it, so they are excluded from the slide
				// of the remaining cards.
				deadCards.AddRange(deadEntity.Children.Select(entity => entity.Composition));
			}
			else
			{
				//We should pretty much never hit this code since the DeathWrapperSequence is only
				//called when the the only thing we're doing is death
				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
		}
		
		//Locate all the cards that need to move together and present/move them together
		if (deaths.Count > 0)
		{
			CardAnimations paths = CardAnimations.Get();
			// Card positions are sampled before any death runs, so the move is computed from the
			// board as it was before the removals.
			IDictionary<DataComposition, VisibilityConfiguration> initial = SampleUtil.GetCards(MatchCardLayer.GameplayAnimation);
			//Move the remaining cards to fill the hole in the places where the discarded cards used to be
			CardPathsAnimation pathAnimation = paths.GetMoveExcept(MatchCardLayer.GameplayAnimation, initial,
				deadCards);
			
			
			// Do the animations that result from the death.
			ExecuteParallel multiDeath = new ExecuteParallel(deaths);
			while (multiDeath.MoveNext())
			{
				yield return multiDeath.Current;
			}
			//Animate the other cards moving across
			pathAnimation.Play();
		}
	}
}
