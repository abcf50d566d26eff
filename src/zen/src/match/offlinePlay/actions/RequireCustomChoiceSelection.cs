/*
 * Installs a client event response that, when the custom choice under the given key is selected
 * with the given id, shows a popup with the given title and feedback text and an Okay button.
 * execute builds the response and yields one install action, keeping the response ID so that undo
 * can yield the matching uninstall.
 */
using System.Collections.Generic;
using offlinePlay.offlineActions;
using offlinePlay.offlineContext;
using offlinePlay.offlineEntities;
using zen.src.tutorials.clientEvents;
using solnerex.core.match;
using solnerex.core.localization;
using solnerex.core.eventTriggers;
using solnerex.core.eventTriggers.clientActions;

namespace zen.src.match.offlinePlay.actions
{
    public class RequireCustomChoiceSelection : OfflineAction
    {
        readonly string Feedback;
        readonly string Title;
        readonly string key;
        readonly int selection;

        ClientEventResponseID handle;

        public RequireCustomChoiceSelection(string feedback, string title, string key, int selection) { Feedback = feedback; Title = title; this.key = key; this.selection = selection; }

        public override IEnumerable<OfflineAction> execute()
        {
            var trigger = new CustomChoiceSelected { ChoiceKey = key, ChoiceId = selection };
            var popup = new ShowPopup(new LocalizableText(Feedback))
                        {
                            Title=new LocalizableText(Title),
                            Buttons=Popup.Okay
                        };
            var response = new ClientEventResponse(trigger, popup);
            // Kept so that undo removes this same response; before execute has run, undo passes
            // whatever handle holds unset.
            handle = response.ID;
            var install = new InstallEventResponse(response);
            yield return install;
        }

        protected override IEnumerable<OfflineAction> undo()
        {
            yield return new UninstallEventResponse(handle);
        }
    }
}
