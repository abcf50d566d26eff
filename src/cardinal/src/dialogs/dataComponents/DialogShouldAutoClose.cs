/*
 * Holds two dialog data components: AutoCloseData stores a duration fixed at construction, and
 * DialogShouldAutoClose is the model whose changes start AutoCloseAfterTimeout's timer.
 */
using cardinal.src.data;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;

namespace cardinal.src.dialogs.dataComponents
{
    public class AutoCloseData : DataComponent
    {
        public AutoCloseData(float duration) :
            base()
        {
            Duration = duration;
        }

        public readonly float Duration;
    }

    public class DialogShouldAutoClose : DataComponent
    {
        public DialogShouldAutoClose() : base()
        { }

        public readonly bool AutoClose;
    }
}
