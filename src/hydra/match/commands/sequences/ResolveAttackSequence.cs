/*
 * Sequence that resolves an attack by holding some commands back and playing them as one combat
 * animation. The constructor marks every DamageSequence as an attack. At execution, applyToCombat
 * sorts each command into a shared CombatEffectData. The attack effect sets attacker and defender
 * and still runs. Damage to either of them, and HydraIsAttacking or HydraCanAttack changes, are
 * stored and skipped. Every other command runs immediately in list order. A SerialAttackCommand
 * built from the gathered data then runs last.
 */
using hydra.attributes;
using cardinal.src;
using cardinal.src.match.commands;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.match;
using solnerex.core.match.commands;
using solnerex.core.match.commands.messageCommands;
using solnerex.core.match.effects;
using solnerex.core.match.sequence;
using hydra.match.effects;
using System.Collections;
using System.Collections.Generic;

namespace hydra.match.commands.sequences
{
    public class ResolveAttackSequence : CardinalSequence
    {
        [SequenceCommandConstructor("ResolveAttackSequence")]
        public ResolveAttackSequence(SequenceID id, string name,
            IList<Command> sequence) : base(id, name, sequence)
        {
            foreach (Command command in sequence)
            {
                var damageSequence = command as DamageSequence;
                if (damageSequence != null)
                {
                    // Set at construction on every DamageSequence, including ones for entities
                    // other than the attacker or defender.
                    damageSequence.IsAttack = true;
                }
            }
        }

        protected override IEnumerator executeSequence()
        {
            HydraMatchData match = DataProvider.Get<HydraMatchData>();
            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
            // Filled across the loop by applyToCombat and read afterward by SerialAttackCommand.
            CombatEffectData combatEffect = new CombatEffectData(CardAnimations.Get());

            foreach (Command command in sequence)
            {
                bool handled;
                bool delayed;
                applyToCombat(combatEffect, match, command, out handled, out delayed);
                if (delayed) continue; //We don't fully handle or execute "delayed" commands
                while (command.MoveNext()) yield return command.Current;
            }

            // Built from the combat data gathered above, so it receives the stored damage
            // sequences and attribute mods.
            var attack = new SerialAttackCommand(combatEffect);
            foreach (var step in attack)
            {
                yield return step;
            }
        }

        /// <summary>
        /// Tests run in order: attack effect, then damage sequence, then attribute mod, and the
        /// first match sets handled so later tests are skipped. The attack effect is handled but
        /// not delayed, so the caller still executes it.
        /// </summary>
        private void applyToCombat(CombatEffectData combatEffect, HydraMatchData match, Command command, out bool handled, out bool delayed)
        {
            delayed = false;
            handled = false;

            if (!handled)
            {
                SequenceEffect<AttackEffect> attackEffectWrapper = command as SequenceEffect<AttackEffect>;
                if (attackEffectWrapper != null)
                {
                    handled = true;
                    // This must come before any DamageSequence in the list, since those are
                    // compared against AttackerEntity and DefenderEntity.
                    combatEffect.Initialize(attackEffectWrapper.Effect.AttackerID, attackEffectWrapper.Effect.DefenderID);
                }
            }

            if (!handled)
            {
                var damageSequence = command as DamageSequence;
                if (damageSequence != null)
                {
                    // A second damage sequence for the same attacker replaces the first in
                    // DamageToAttacker; the same holds for the defender.
                    if (damageSequence.EntityID == combatEffect.AttackerEntity.EntityID)
                    {
                        combatEffect.DamageToAttacker = damageSequence;
                        handled = true;
                    }
                    else if (damageSequence.EntityID == combatEffect.DefenderEntity.EntityID)
                    {
                        combatEffect.DamageToDefender = damageSequence;
                        handled = true;
                    }
                    else
                    {
                        EntityComponent entity = match.Entities.All[damageSequence.EntityID];
                    }

                    // Only damage to the attacker or defender is delayed; damage to any other
                    // entity runs immediately in the loop.
                    if (handled)
                    {
                        delayed = true; //If we handled it, we do not want to fully execute it
                    }
                }
            }

            if (!handled)
            {
                var attributeModifiedCommand = command as AttributeModifiedCommand;
                if (attributeModifiedCommand != null)
                {
                    // Only these two attributes are held back; any other attribute change stays
                    // unhandled and runs immediately.
                    if (attributeModifiedCommand.Attribute.Name == HydraAttributes.HydraIsAttacking.Key || attributeModifiedCommand.Attribute.Name == HydraAttributes.HydraCanAttack.Key)
                    {
                        handled = true;
                        delayed = true;
                        combatEffect.AttackAttributeMods.Add(attributeModifiedCommand);
                    }
                }
            }
        }
    }
}
