using System.Collections;

namespace solnerex.core.commands{

    /// <summary>
    /// Don't do anything, just fall through and yield the provided error.
    /// </summary>
    internal class FallThroughCommand : Command, IFailable {
        private readonly ErrorInfo status;

        public FallThroughCommand(ErrorInfo status){
            this.status = status;
        }

        public ErrorInfo Status(){
            return status;
        }

        /// <summary>
        /// Completes immediately without yielding a frame; Status always reports the error given at
        /// construction.
        /// </summary>
        protected override IEnumerator execute(){
            yield break;
        }
    }
}
