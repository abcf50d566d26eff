/*
 * Wraps a card's move so that a named effect is played on the card first, and then steps the move
 * through to its end as part of this same command.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;

namespace hydra.match.commands {
    /// <summary>
    /// Plays a dissolve effect where the card is, then runs the wrapped command (the card's move).
    /// </summary>
    public class DissolveCardCommand : Command
    {
        private readonly EntityComponent card;
        private readonly Command command;
        private readonly string effectName;

        /// <summary>
        /// Callers that pass no effect name get genericDissolve.
        /// </summary>
        public DissolveCardCommand(EntityComponent card, Command command, string effectName = "genericDissolve")
        {
            this.card = card;
            this.command = command;
            this.effectName = effectName;
        }

        protected override IEnumerator execute()
        {
            Finder.FindOrThrow<CommandExecutor>().Execute(new PlayImmobileEffect(effectName, MatchCardLayer.GameplayAnimation, card));
            // The wrapped command is stepped by hand and each step is yielded, so this command
            // lasts exactly as long as the move does.
            while (command.MoveNext())
            {
                yield return command.Current;
            }
        }
    }
}
