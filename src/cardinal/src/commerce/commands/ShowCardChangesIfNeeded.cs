/*
 * Builds the card updates dialog from a sellback notice. The notice's archetype ids are resolved
 * through the archetype table into a list component. The title and message texts carry the time
 * left and the archetype count. The notice is marked seen only after the yielded ShowDialog hands
 * control back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using cardinal.src.commerce.messages.incoming;
using cardinal.src.dialogs;
using cardinal.src.ui.commands;
using solnerex.core.commands;
using solnerex.core.data.composition;
using solnerex.core.session;
using solnerex.core;
using solnerex.core.notifications;
using solnerex.core.notifications.messages.incoming;
using solnerex.core.wargServer;
using solnerex.core.localization;
using solnerex.core.archetypes;

namespace cardinal.src.commerce.commands
{
    /// <summary>
    /// Shows the dialog for the first unseen full-sellback notice, only while a server session is
    /// open.
    /// </summary>
    public class ShowCardChangesIfNeeded : Command
    {
        static bool isSellbackNotice(Notification notice)
        {
            return notice.Payload is FullSellbackNotice;
        }

        static WargTime expiration(Notification notice)
        {
            return ((FullSellbackNotice)notice.Payload).Expiry;
        }

        protected override IEnumerator execute()
        {
            var session = Finder.FindOrThrow<SessionProvider>();
            // Without a session nothing is shown and no notice is marked.
            if (session.Session != null)
            {
                var notifications = Finder.FindOrThrow<Notifications>();

                // Iterates a copy so that MarkSeen inside the loop cannot invalidate the
                // enumeration if it edits the unseen collection.
                foreach (var notice in new List<Notification>(notifications.Unseen))
                {
                    if (isSellbackNotice(notice))
                    {
                        var archetypes = Finder.FindOrThrow<Archetypes>();
                        var payload = (FullSellbackNotice)notice.Payload;
                        // Milliseconds until expiry, truncated to whole seconds. Example:
                        // 5,430,000 ms gives 1h 30m 30s. Whole days are shown as part of the
                        // total hours.
                        var time = (payload.Expiry.milliseconds - WargTime.now.milliseconds);
                        var fromNow = new System.TimeSpan(0, 0, (int)time/1000);

                        // The resolved components keep the order of payload.Archetypes.
                        var archetypeComponents = payload.Archetypes
                            .Select(x => archetypes.All[x.ArchetypeID]).ToList();

                        // The as cast means a dialog object that is not an IDialog reaches
                        // ShowDialog as null.
                        var dialog = Finder.FindOrThrow<CommonDialogs>().CardUpdatesNotice as IDialog;
                        var data = new DataComposition(
                            new cardinal.data.SimpleListComponent<ArchetypeComponent>(archetypeComponents),
                            new CardUpdatesDataComponent(
                                L.LT("cardUpdates.informationalDialog.title"), 
                                L.LT("cardUpdates.informationalDialog.messageWithTimer", (int)fromNow.TotalHours, fromNow.Minutes, fromNow.Seconds, payload.Archetypes.Count)
                            ));

                        yield return new ShowDialog(dialog, data);

                        notifications.MarkSeen(notice.ID);

                        // only show one notice
                        break;
                    }
                }
            }
        }
    }
}
