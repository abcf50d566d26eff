namespace game.src.cheats
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using solnerex.core;
    using solnerex.core.account;
    using solnerex.core.cheats;
    using solnerex.core.commands;

    /// <summary>
    /// Send a scripted private chat message.
    /// </summary>
    public class SendChatMessageCheatCommand : Command
    {
        /// <summary>
        /// Input values for the cheat.
        /// </summary>
        private IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendChatMessageCheatCommand"/> class.
        /// </summary>
        /// <param name="cheatInput">Parsed cheat input.</param>
        [CheatCommandConstructor("sendchatmessage", true, "sendchat")]
        public SendChatMessageCheatCommand(IEnumerable<Tuple<CheatArgumentDefinition, string>> cheatInput)
        {
            this.cheatInput = cheatInput;
        }
        
        /// <inheritdoc cref="Command.execute"/>
        protected override System.Collections.IEnumerator execute()
        {
            Cheats cheats;
            // Throws if no cheat system is registered.
            Finder.FindOrThrow<Cheats>(out cheats);

            // First throws if the accountID argument is missing; no other validation is done on
            // the value.
            var accountId = new AccountID(this.cheatInput.First(x => x.Item1.Name == "accountID").Item2);

            // The message is sent through a separate command and is not awaited, so this command
            // completes at once.
            CommandUtil.Execute(new SendPrivateChatMessage(
                accountId,
                this.cheatInput.First(x => x.Item1.Name == "message").Item2,
                null));

            yield break;
        }
    }
}
