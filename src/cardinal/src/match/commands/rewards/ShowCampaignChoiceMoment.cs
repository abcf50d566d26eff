/*
 * Shows the campaign choice dialog for one choice moment, sends the player's pick, and can play
 * the transcript that follows that pick. execute builds the dialog from the choice's description,
 * image and options, runs ShowDialog, and sends the committed choice once while the dialog is
 * open. It then waits under a spinner for any unfinished send, stores the chosen index, and plays
 * the matching post-choice transcript when one was given.
 */
using cardinal.src.campaign.cinemas;
using cardinal.src.dialogs;
using cardinal.data;
using System.Collections;
using System.Collections.Generic;
using cardinal.src.dialogs.dataComponents;
using cardinal.src.movies.commands;
using solnerex.core.commands;
using hydra.campaign.messages.incoming;
using cardinal.src.rewards.data;
using solnerex.core.data.composition;
using solnerex.core;
using solnerex.core.ids;
using cardinal.src.ui.commands;
using cardinal.src.account;
using hydra.products;
using cardinal.src.rewards.rendering;
using solnerex.core.progression;
using cardinal.src.rewards.commands;
using cardinal.cards.data;
using solnerex.core.account;

namespace cardinal.src.match.commands.rewards
{
    public class ShowCampaignChoiceMoment : Command
    {
        CampaignChoiceMoment choice;
        Transcript[] postChoiceTranscripts;
        /// <summary>
        /// When true, the choice is never sent, so the dialog runs with no send and no spinner.
        /// </summary>
        bool testing;

        public ShowCampaignChoiceMoment(CampaignChoiceMoment choice, Transcript[] postChoiceTranscripts = null, bool testing = false)
        {
            this.choice = choice;
            this.testing = testing;
            this.postChoiceTranscripts = postChoiceTranscripts;
        }

        /// <summary>
        /// Meant to be read after execution; it copies the index from the dialog's return data.
        /// </summary>
        public int ChoiceIndex
        {
            get;
            private set;
        }

        protected override IEnumerator execute()
        {
            IDialog prefab = CommonDialogs.Find().CampaignChoiceDialog;
            var returnData = new CampaignChoiceReturnData();
            SimpleListComponent<CampaignChoiceComponent> listData = constructListComponent();
            var data = new DataComposition(
                new DialogTitleData("campaignChoice.dialog.header"),
                new DialogMessageData(choice.Description, true),
                new DialogImageData(choice.Image),
                listData,
                returnData);

            CommandExecutor executor = Finder.FindOrThrow<CommandExecutor>();
            ShowDialog show = new ShowDialog(prefab, data);
            executor.Execute(show);

            SendCampaignChoiceMoment send = null;

            // Checked each frame while the dialog is open; the send == null test makes the choice
            // go out at most once even though Committed stays true.
            while(!show.Completed)
            {
                yield return null;
                if (!testing && returnData.Committed && send == null)
                {
                    send = new SendCampaignChoiceMoment(returnData.Choice);
                    executor.Execute(send);
                }
            }
            // A spinner covers the wait only when a send was started and has not finished by the
            // time the dialog closes.
            if (send != null && !send.Completed)
            {
                ShowSpinner spinner = new ShowSpinner();
                executor.Execute(spinner);
                while (!send.Completed) yield return null;
                yield return spinner.CloseAndWait();
            }

            ChoiceIndex = returnData.ChoiceIndex;
            if (postChoiceTranscripts != null)
            {
                // The chosen index selects the transcript, so it must be in range of the array:
                // index 1 plays postChoiceTranscripts[1].
                yield return CommandUtil.Execute(new PlayMovieRenderer(null, postChoiceTranscripts[returnData.ChoiceIndex], false, true));
            }
        }

        /// <summary>
        /// Turns each key and value pair of choice.Choices into one list row, in the order they are
        /// enumerated.
        /// </summary>
        SimpleListComponent<CampaignChoiceComponent> constructListComponent()
        {
            VersionedList<CampaignChoiceComponent> data = new VersionedList<CampaignChoiceComponent>();
            foreach (var d in choice.Choices)
                data.Add(new CampaignChoiceComponent(d.Key, d.Value));
            return new SimpleListComponent<CampaignChoiceComponent>(data);
        }
    }
}
