using System;
using System.Collections;

namespace solnerex.core.commands{

    /// <summary>
    /// Similiar to LinkedCommand but is an "either or" situation, rather than an "and".
    /// This command executes and then depending on success or failure of the first, executes
    /// either the trueCommand or falseCommand respectively.
    /// </summary>
    public class FailableEither: Command, IFailable{

        private readonly IFailable command;
        private readonly Func<IFailable> falseCommand;
        private readonly Func<IFailable> trueCommand;

        private ErrorInfo status;

        public FailableEither(IFailable command, Func<IFailable> then, Func<IFailable> orElse){
            this.command = command;
            this.trueCommand = then;
            this.falseCommand = orElse;
        }

        public ErrorInfo Status(){
            return status;
        }

        protected override IEnumerator execute(){
            while (command.MoveNext()) {
                yield return command.Current;
            }


            // The branch is chosen only after the first command has fully run, and only the chosen
            // factory is called, so one branch is ever built.
            IFailable nextCommand = command.Status().Succeeded ? trueCommand() : falseCommand();

            while (nextCommand.MoveNext()) {
                yield return nextCommand.Current;
            }

            // The overall status is the chosen branch's status, not the first command's.
            status = nextCommand.Status();
        }

        public override string ToString(){
            return string.Format("FailableEither: {0}", command);
        }
    }
}
