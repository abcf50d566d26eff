/*
 * Command queue whose dequeue-paused state is a public settable flag, returned as is by
 * getIsDequeuePaused.
 */
namespace solnerex.core.commands
{
    public class PauseableCommandQueue : CommandQueue
    {
        public bool IsDequeuePaused { get; set; }

        protected override bool getIsDequeuePaused()
        {
            return IsDequeuePaused;
        }
    }
}
