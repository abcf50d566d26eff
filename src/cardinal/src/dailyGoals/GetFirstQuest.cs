/*
 * Defines a command that holds step timeout, retry timeout and retry count constants; its
 * constructor does nothing.
 */
using solnerex.core.commands;

namespace cardinal.src.dailyGoals
{
    public class GetFirstQuest : Command
    {
        const float STEP_TIMEOUT = 5.0f;
        const float RETRY_TIMEOUT = 2.0f;
        const int RETRY_COUNT = 3;

        public GetFirstQuest()
        {
        }
    }
}
