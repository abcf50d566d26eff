using System;
using System.Collections;

namespace solnerex.core.commands {

    /// <summary>
    /// Decorates a command so that the provided action may determine if the operation should be aborted.
    /// </summary>
    public class InterruptCommandOnAction : Command , IFailable{

        private readonly Func<bool> shouldInterrupt;
        private readonly IEnumerator enumerator;

        private InterruptableCommand interruptable = null;

        /// <summary>
        /// Initializes a new instance of InterruptCommandOnAction
        /// </summary>
        /// <param name="enumerator">The command to decorate</param>
        /// <param name="shouldInterrupt">Provides a mean for the enumerator to determine that we should in fact interrupt!</param>
        public InterruptCommandOnAction(IEnumerator enumerator, Func<bool> shouldInterrupt){
            this.shouldInterrupt = shouldInterrupt;
            this.enumerator = enumerator;
        }

        protected override IEnumerator execute(){
            interruptable = new InterruptableCommand(enumerator);
            CommandUtil.Execute(interruptable);

            // shouldInterrupt is checked only after each yield, so it is never consulted before
            // the first frame has passed.
            while (!interruptable.Completed) {
                yield return null;

                if (shouldInterrupt()) {
                    // After interrupting, this command ends at once without waiting for the inner
                    // command to finish.
                    interruptable.Interrupt();
                    yield break;
                }
            }
        }

        /// <summary>
        /// Returns NONE until execute has started.
        /// </summary>
        public ErrorInfo Status(){
            return interruptable != null ? interruptable.Status() : ErrorInfo.NONE;
        }
    }
}
