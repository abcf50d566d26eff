/*
 * Serial sequence that plays an attack sound for an attacker not controlled by player 1 before
 * running its commands, then waits for the lane to go idle. The attacker is found by scanning
 * AttributeModifiedCommands on the HydraIsAttacking attribute. Entities with no
 * ControllingPlayerData, and those controlled by player 1, are skipped.
 */
using hydra.attributes;
using cardinal.src.match.sequences;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match.commands;
using System.Collections;
using solnerex.core.match.commands.messageCommands;
using System.Collections.Generic;
using cardinal.src.audio;
using solnerex.core.match;
using solnerex.core.match.sequence;

namespace hydra.match.commands.sequences
{
    public class PreAttackSequence : CardinalSerialSequence
    {
        [SequenceCommandConstructor("PreAttackSequence")]
        public PreAttackSequence(SequenceID id, string name, IList<Command> sequence)
            : base(id, name, sequence) { }
        protected override IEnumerator executeSequence()
        {
            // The sound plays to completion before any of the sequence's commands run.
            var playAttackingSoundP2 = playAttackingSoundForP2();
            while (playAttackingSoundP2.MoveNext()) yield return playAttackingSoundP2.Current;

            var context = base.executeSequence();
            while (context.MoveNext()) yield return context.Current;

            // The sequence is not finished until WaitForLaneIdle completes.
            var wait = new WaitForLaneIdle();
            while (wait.MoveNext()) yield return wait.Current;
        }
        private IEnumerator playAttackingSoundForP2()
        {
            HydraMatchData match = Finder.FindOrThrow<HydraMatchData>();
            EntityComponent P2AttackingEntity = null;
            foreach (Command command in sequence)
            {
                var attributeModifiedCommand = command as AttributeModifiedCommand;
                if (attributeModifiedCommand == null || attributeModifiedCommand.Attribute.Name != HydraAttributes.HydraIsAttacking.Key) continue;
                EntityComponent entity = match.Entities.All[attributeModifiedCommand.EntityID];
                ControllingPlayerData controller;
                // Entities without ControllingPlayerData are skipped along with those controlled
                // by player 1.
                if (!entity.TryGetOne(out controller) || controller.ControlledByPlayer1) continue;
                // There is no break, so the last qualifying command in the list decides which
                // entity plays.
                P2AttackingEntity = entity;
            }
            // With no qualifying command, no sound plays and the enumerator ends at once.
            if (P2AttackingEntity != null)
            {
                var sounds = P2AttackingEntity.GetOne<HydraCardSoundPack>();
                var playAttackSound = sounds.PlayAttackSound(Finder.FindOrThrow<Playmat3DSoundPlayer>(), P2AttackingEntity);
                while (playAttackSound.MoveNext()) yield return playAttackSound.Current;
            }
        }
    }
}
