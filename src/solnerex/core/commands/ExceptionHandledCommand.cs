/*
 * Steps a wrapped enumerator and turns any exception thrown while advancing it into a failed
 * status instead of letting it escape.
 */
using System;
using System.Collections;

namespace solnerex.core.commands{

    /// <summary>
    /// Exception handling command.
    /// This decorator is used around certain commands which can throw an exception from 
    /// the window renderer for some strange reason.
    /// </summary>
    public class ExceptionHandledCommand : Command, IFailable{

        private readonly IEnumerator command;

        private ErrorInfo status;

        public ExceptionHandledCommand(IEnumerator command){
            this.command = command;
        }

        /// <summary>
        /// On exception it returns false so the loop ends, with status carrying code -1 and the
        /// exception.
        /// </summary>
        private bool moveNextWithExceptionHandling(IEnumerator command, out ErrorInfo status){
            bool next;
            try {
                next = command.MoveNext();
            }
            catch (Exception e) {
                status = default(ErrorInfo);
                status.Code = -1;
                status.Exception = e;
                return false;
            }

            // Set again after each good step, so only the last MoveNext decides status.
            status = ErrorInfo.NONE;
            return next;
        }

        protected override IEnumerator execute(){
            while (moveNextWithExceptionHandling(command, out status)) {
                yield return command.Current;
            }

            // A clean run adopts the wrapped command's own status when it reports one, so an inner
            // failure without an exception is still seen.
            if (status.Succeeded) {
                var cmd = command as IFailable;
                if (cmd != null) {
                    status = cmd.Status();
                }
            }
        }

        public ErrorInfo Status(){
            return status;
        }
    }
}
