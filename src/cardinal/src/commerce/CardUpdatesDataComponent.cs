/*
 * Carries a dialog's title and body text, fixed at construction; the constructor's arguments, even
 * null ones, replace the empty-string initializers.
 */
namespace cardinal.src.commerce
{
    using solnerex.core.data.composition;

    public class CardUpdatesDataComponent : DataComponent
    {
        public readonly string dialogTitle = string.Empty;
        public readonly string dialogText = string.Empty;

        public CardUpdatesDataComponent(string dialogTitle, string dialogText)
        {
            this.dialogTitle = dialogTitle;
            this.dialogText = dialogText;
        }
    }

}
