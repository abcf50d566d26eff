/*
 * Plays the presentation for a damage sequence. The constructor scans the incoming commands once.
 * It picks out the first damage effect, a later second damage effect treated as breakthrough,
 * optional drain and deflection sequences, and whether a death-info attribute change marks a
 * killing blow. At execution it plays a hit sound unless the blow kills, then replays the commands
 * in order. The main damage effect is wrapped with its animation and an optional crowd sound, and
 * the breakthrough effect with its own animation and cast effect. The drain is not replayed on its
 * own; it runs alongside the breakthrough hit if there is one, otherwise alongside the main hit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cardinal.adventure;
using cardinal.attributes;
using cardinal.src.audio;
using cardinal.src.audio.commands;
using cardinal.src.match.combat;
using cardinal.src.match.commands.effectCommands;
using cardinal.src.match.sequences;
using cardinal.src.match.sequences.commands;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.sequence;
using hydra.attributes;
using hydra.enums;
using hydra.match.commands;
using hydra.match.effects;
using solnerex.core.match.commands.messageCommands;

/// <summary>
/// Sequence used to play an animation whenever damage is done to a Unit.
/// Hydra's damage sequence is a little complex as it supports breakthrough damage.
/// </summary>
public class DamageSequence : CardinalSequence
{
	/// <summary>
	/// When false, the main damage gets no damage animation and is shown only by the crowd sound,
	/// if one was prepared.
	/// </summary>
	public bool UseDefaultAnimation = true;

	//How much damage must be dealt in a turn to trigger the audience SFX.
	int playHighDamageAttackSFXThreshold = 15;
	//Sound to play if a big attack has been made.
	string playHighDamageAttackSFXSound = "Arena/cheer-15damage";

	/// <summary>
	/// The first DamageEffectCommand in the sequence; the constructor throws if none is found.
	/// </summary>
	private readonly DamageEffectCommand damageEffect;
	/// <summary>
	/// The next DamageEffectCommand after the main one, if any; its presence alone sets
	/// HasBreakthrough.
	/// </summary>
	private readonly DamageEffectCommand breakthroughEffect;
	private readonly DrainSequence drainSequence;
	/// <summary>
	/// Set when an AttributeModifiedCommand for the death-info attribute carries a DeathInfo;
	/// deadlyKillingBlow copies that DeathInfo's IsDeadlyDeath.
	/// </summary>
	private readonly bool killingBlow;
	private readonly bool deadlyKillingBlow;
	public readonly bool HasBreakthrough;
	private readonly DeflectionSequence deflectionSequence;

	public bool IsAttack { get; set; }
	public bool EntityIsDefending { get; set; }

	/// <summary>
	/// The instigator of the damage
	/// </summary>
	public EntityID DamageSource { get { return damageEffect.Effect.DamageSource; } }
	public EntityID EntityID { get { return damageEffect.Effect.EntityID; } }
	public int DamageAmount { get { return damageEffect.Effect.DamageAmount; } }
	public bool KillingBlow { get { return killingBlow; } }
	public bool DeadlyKillingBlow { get { return deadlyKillingBlow; } }

	private PreloadAudio preload;
	private PlaySFX playArenaDamageVFX;

	/// <summary>
	/// Constructor
	/// </summary>
	[SequenceCommandConstructor("DamageSequence")]
	public DamageSequence(SequenceID id, string name, IList<Command> sequence)
		: base(id, name, sequence)
	{
		for(int i = 0; i < sequence.Count; ++i)
		{
			Command command = sequence[i];
			// Because of the else, the command that fills damageEffect is never also taken as
			// breakthrough; a non-damage command casts to null and leaves the slot open for a
			// later one.
			if (damageEffect == null)
			{
				damageEffect = command as DamageEffectCommand;
			}
			else if (breakthroughEffect == null)
			{
				breakthroughEffect = command as DamageEffectCommand;
			}
    
			if (drainSequence == null)
			{
				drainSequence = command as DrainSequence;
			}

			if (deflectionSequence == null)
			{
				deflectionSequence = command as DeflectionSequence;
			}

			if (!killingBlow)
			{
				AttributeModifiedCommand attributeModified = command as AttributeModifiedCommand;
				if (attributeModified != null && attributeModified.Attribute.Name == HydraAttributes.HydraDeathInfoAttr.Key)
				{
					DeathInfo death = attributeModified.Attribute.Value as DeathInfo;
					if (death != null)
					{
						killingBlow = true;
						deadlyKillingBlow = death.IsDeadlyDeath;
					}
				}
			}
		}

		if (damageEffect == null)
		{
			throw new Exception("DamageEffect not found in sequence.");
		}

		HasBreakthrough = breakthroughEffect != null;
	}

	protected override IEnumerator executeSequence()
	{
		// retrieve the damaged entity
		HydraMatchData match = DataProvider.Get<HydraMatchData>();
		EntityComponent entity = match.Entities.All[EntityID];

		MatchModel matchModel;
		Finder.TryFind(out matchModel);
		// The crowd cheer is considered only in the two draft match types.
		bool shouldPlayArenaSFX = matchModel.MatchType == MatchType.SoloDraft || matchModel.MatchType == MatchType.PvPDraft;

		// play the card's blood / whatever effect
		HydraCardSoundPack cardSounds;
		// A killing blow skips the hit sound; otherwise the hit sound finishes before any command
		// is replayed.
		if (!KillingBlow && entity.TryGetOne(out cardSounds))
		{
			IEnumerator playHitSound = cardSounds.PlayHitSound(Finder.FindOrThrow<Playmat3DSoundPlayer>(), entity);
			while (playHitSound.MoveNext())
			{
				yield return playHitSound.Current;
			}
		}

		for (int i = 0; i < sequence.Count; ++i)
		{
			Command command = sequence[i];
			if (command == damageEffect)
			{
				playArenaDamageVFX = null;
				// Example: 9 damage earlier this turn plus 6 now gives 15, which meets the
				// threshold of 15 and plays the cheer; 9 plus 5 does not.
				if (shouldPlayArenaSFX && 
					damageEffect.Effect.PreviousDamageForTurn + damageEffect.Effect.DamageAmount >= playHighDamageAttackSFXThreshold)
				{
					string soundToPlay = playHighDamageAttackSFXSound;
					if(match.Options.ArenaMode == AdventureModes.Chaos)
					{
						soundToPlay = "Chaos_" + soundToPlay;
					}
					preload = new PreloadAudio(soundToPlay);
					CommandUtil.Execute(preload);
					// Yields frame by frame until loading finishes, so the PlaySFX below is built
					// only for a loaded clip.
					while (!preload.Completed)
					{
						yield return null;
					}
					playArenaDamageVFX = new PlaySFX(soundToPlay);
				}

				Command damage;

				if (UseDefaultAnimation == true)
				{
					damage = new AnimateDamage(damageEffect.Effect, !IsAttack, playArenaDamageVFX, deflectionSequence != null);
				}
				else
				{
					// Without the default animation, the crowd sound is the only presentation for
					// the main hit.
					damage = playArenaDamageVFX;
					if(playArenaDamageVFX != null)
					{
						damage = playArenaDamageVFX;
					}
				}

				// With breakthrough, the drain is held back to run with the breakthrough hit
				// instead.
				if (!HasBreakthrough && drainSequence != null)
				{
					//On drain abilities, drop the hp val nonbreakthrough damage concurrently with the drain.
					damage = new ExecuteParallel(damage, drainSequence);
				}

				// Presentation first, then the damage effect command itself.
				command = new ExecuteSerial(damage, command);
			}
			else if (HasBreakthrough && command == breakthroughEffect)
			{
				Command breakthrough = new ExecuteParallel(new AnimateDamage(breakthroughEffect.Effect, !IsAttack),
					getBreakthroughVFX(breakthroughEffect.Effect));

				if (drainSequence != null)
				{
					//On drain abilities, drop the hp val on breakthrough damage concurrently with the drain.
					breakthrough = new ExecuteParallel(breakthrough, drainSequence);
				}

				command = new ExecuteSerial(breakthrough, command);
			}

			// The drain already ran inside a wrapped damage command, so replaying it here would
			// run it twice.
			if (command != drainSequence)
			{
				while (command.MoveNext())
				{
					yield return command.Current;
				}
			}
		}
	}


	/// <summary>
	/// Builds a display node that plays the melee-target cast effect on the damaged entity, passing
	/// the damage source along.
	/// </summary>
	private DisplayAbilityNode getBreakthroughVFX(DamageEffect effect)
	{
		AbilityEffects effects = new AbilityEffects();
		effects.CastEffect = "Melee_Target";
		return new DisplayAbilityNode(effect.EntityID, effects, effect.DamageSource);
	}
}
