/*
 * Client action describing a popup: three localizable texts (text, title, instructionString), a
 * PopupID handle that identifies it, and two flags, blocking and modal, each read from its own
 * JSON key. All six fields are readonly and are set only by the constructor.
 */
using solnerex.core.localization;
using JsonFx.Json;

namespace solnerex.core.eventTriggers.clientActions
{
    public class ShowPopup : ClientAction
    {
        [JsonName("text")]
        public readonly LocalizableText Text;

        [JsonName("title")]
        public readonly LocalizableText Title;

        [JsonName("instructionString")]
        public readonly LocalizableText InstructionString;

        [JsonName("handle")]
        public readonly PopupID Handle;

        [JsonName("blocking")]
        public readonly bool Blocking;

        [JsonName("modal")]
        public readonly bool Modal;

        public ShowPopup(LocalizableText text, LocalizableText title, LocalizableText instructionString, PopupID handle, bool blocking, bool modal)
        {
            Text = text;
            Title = title;
            InstructionString = instructionString;
            Handle = handle;
            Blocking = blocking;
            Modal = modal;
        }
    }
}
