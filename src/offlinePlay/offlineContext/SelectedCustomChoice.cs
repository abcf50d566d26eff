/*
 * Sends a CustomChoiceRequired prompt to the owner of the context's source, then checks that the
 * reply names an existing button before yielding it.
 */
using offlinePlay.offlineActions;
using solnerex.core.localization;
using solnerex.core.match.selection.messages.outgoing;
using solnerex.core.match.selection.messages;
using System.Collections.Generic;

namespace offlinePlay.offlineContext
{

    /// <summary>
    /// Presents a custom set of buttons to the player over which they make a choice.
    /// Responses sent to this choice are ints, corresponding to which button was pressed.
    /// </summary>
    public class SelectedCustomChoice : OfflineTargetPicker<int>
    {
        private readonly LocalizableText[] buttons;

        public SelectedCustomChoice(params LocalizableText[] buttons)
        {
            this.buttons = buttons;
        }

        /// <summary>
        /// Expects a reply shaped like {"value": {"selection": 1}}. With three buttons, 1 is
        /// yielded, while 3, -1, a missing key or a non-dictionary yields nothing. Only a boxed int
        /// matches the pattern, so a number held as long or double is rejected.
        /// </summary>
        protected override IEnumerable<int> ParseResponse(object response)
        {
            if(response is Dictionary<string, object> json)
            {
                if(json.ContainsKey("value"))
                {
                    if(json["value"] is Dictionary<string, object> value)
                    {
                        if(value.ContainsKey("selection"))
                        {
                            if(value["selection"] is int index && index >= 0 && index < buttons.Length)
                            {
                                yield return index;
                            }
                        }
                    }
                }

            }
        }

        override protected IEnumerable<OfflineAction> pickTargets()
        {
            // The request goes to the owning player of the context's source, so that source must
            // have an owner.
            yield return new CustomChoiceRequired
            {
                Prompt = Prompt,
                Buttons = buttons,
                Kind = this.Kind
            }.SendTo(context.Source.OwningPlayer);
        }
    }
}
