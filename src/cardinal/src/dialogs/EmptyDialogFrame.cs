/*
 * Skips animation entirely: Open and Close call the completion signals at once instead of firing
 * Animator triggers.
 */
namespace cardinal.src.dialogs
{
    public class EmptyDialogFrame : DialogFrame
    {
        public override void Open(DialogSize size)
        {
            SignalOpenComplete();
        }

        public override void Close()
        {
            SignalCloseComplete();
        }
    }
}
