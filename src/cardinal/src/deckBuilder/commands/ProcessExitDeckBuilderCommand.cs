/*
 * Runs the pre-exit step and then, unless it was denied, the deck editor exit. Each step of both
 * is yielded, so the caller waits for them in order.
 */
using System.Collections;
using solnerex.core.commands;
using hydra.deckeditor.commands;

namespace cardinal.src.deckBuilder.commands
{
    public class ProcessExitDeckBuilderCommand : Command
    {
        public ProcessExitDeckBuilderCommand()
        {
        }

        protected override IEnumerator execute()
        {
            var preExit = new PreExit();
            foreach(var step in preExit)
            {
                yield return step;
            }
            if(!preExit.Denied)
            {
                foreach(var step in new ExitDeckEditor())
                {
                    yield return step;
                }
            }
        }
    }
}
