using System.Collections;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;

namespace hydra.match.commands {
    /// <summary>
    /// Runs the wrapped command (a summoned card's move), then plays the create effect on the card
    /// where it has arrived.
    /// </summary>
    public class CreateEffectCommand : Command
    {
        private readonly EntityComponent card;
        private readonly Command command;

        public CreateEffectCommand(EntityComponent card, Command command)
        {
            this.card = card;
            this.command = command;
        }

        protected override IEnumerator execute()
        {
            while (command.MoveNext())
            {
                yield return command.Current;
            }
            Finder.FindOrThrow<CommandExecutor>().Execute(new PlayImmobileEffect("CreateEffect", MatchCardLayer.GameplayAnimation, card));
        }
    }
}
