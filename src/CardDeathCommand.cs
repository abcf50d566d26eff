using System.Collections;
using cardinal.src.audio;
using cardinal.src.match.commands.misc;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using hydra.match;
using hydra.match.commands.sequences;

/// <summary>
/// Presents a unit's death: plays the card's death sound, then runs the command that removes the
/// card (a discard or a predicted death).
/// </summary>
public class CardDeathCommand : Command
{
	public readonly EntityID EntityID;
	public readonly bool HasDeadly;
	private readonly Command removal;

	public CardDeathCommand(DiscardSequence discard, bool hasDeadly)
	{
		EntityID = discard.PrimaryMove.EntityID;
		HasDeadly = hasDeadly;
		removal = discard;
	}

	public CardDeathCommand(PredictDeath death, bool hasDeadly)
	{
		EntityID = death.EntityID;
		HasDeadly = hasDeadly;
		removal = death;
	}

	protected override IEnumerator execute()
	{
		EntityComponent entity;
		HydraCardSoundPack sounds;
		Playmat3DSoundPlayer soundPlayer;
		if (HydraEntities.Find().All.TryGetValue(EntityID, out entity) && entity.TryGetOne(out sounds) && Finder.TryFind(out soundPlayer))
		{
			IEnumerator playDeath = sounds.PlayDeathSound(soundPlayer, entity);
			while (playDeath.MoveNext())
			{
				yield return playDeath.Current;
			}
		}

		while (removal.MoveNext())
		{
			yield return removal.Current;
		}
	}
}
