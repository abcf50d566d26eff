/*
 * Runs a command as is and judges its result afterwards with a supplied function.
 */
using System;
using System.Collections;

namespace solnerex.core.commands {

    /// <summary>
    /// Checks command based on type.
    /// </summary>
    /// <typeparam name="T">Type of command.</typeparam>
    public class Validator<T> : Command, IFailable where T : IEnumerator {
        private readonly T command;
        private readonly Func<T, ErrorInfo> validate;

        public Validator(T command, Func<T, ErrorInfo> validate){
            this.command = command;
            this.validate = validate;
        }

        public ErrorInfo Status(){
            // Evaluated on every call, not stored, so asking early judges the command's unfinished
            // state.
            return validate(command);
        }

        protected override IEnumerator execute(){
            // Hands back the wrapped command itself, so running this advances it directly.
            return command;
        }
    }
}
