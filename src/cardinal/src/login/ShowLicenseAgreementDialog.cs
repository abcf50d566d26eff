/*
 * Command that downloads an agreement text, shows it in a dialog with cancel and confirm buttons,
 * and records whether confirm was pressed. The download is awaited first because textBody feeds
 * the AgreementData. The confirm model is shared with that data, so the dialog can enable or
 * disable it.
 */
using System;
using System.Collections.Generic;

using cardinal.src.dialogs;

using solnerex.core.data.composition;
using solnerex.core.localization;
using solnerex.core;
using solnerex.core.commands;

namespace cardinal.src.login
{
    public class ShowLicenseAgreementDialog : Command
    {
        private string url;
        private string textBody;
        private string doctype;
        private bool confirmActive;
        private Dialog dialogPrefab; 
        
        public ShowLicenseAgreementDialog(Dialog dialog, string doctype, string url, bool confirmActive)
        {
            this.url = url;
            this.doctype = doctype;
            this.dialogPrefab = dialog;
            this.confirmActive = confirmActive;
        }

        public bool Confirmed { get; private set; }
        
        protected override System.Collections.IEnumerator execute()
        {
            yield return Finder.FindOrThrow<CommandExecutor>().Execute(GetTextForUrl(url));

            // confirmActive sets the confirm button's starting enabled state.
            var confirm = new SimpleDialogButtonModel(new LocalizedString("license.eula.confirm"), SimpleDialogButtonModel.Flavors.DEFAULT, confirmActive);
            DataComposition dialogData = new DataComposition(
                new AgreementData(doctype, textBody, confirm),
                new DialogReturnData(),
                new DialogButtonsData(true,
                    new SimpleDialogButtonModel(new LocalizedString("license.eula.cancel"), SimpleDialogButtonModel.Flavors.Cancel, true),
                    confirm));

            var dialogCommand = new cardinal.src.ui.commands.ShowDialog(dialogPrefab, dialogData);

            yield return Finder.FindOrThrow<CommandExecutor>().Execute(dialogCommand);

            var result = dialogCommand.Data.GetOne<DialogReturnData>();
            // Confirm is passed second, so index 1 is taken as confirm; any other index leaves
            // Confirmed false.
            Confirmed = result.ClickedButtonIndex == 1;
        }

        System.Collections.IEnumerator GetTextForUrl(string url)
        {
            UnityEngine.Debug.Log("starting url pull: " + url);
            var www = new UnityEngine.WWW(url);
            yield return www;

            // On failure the body becomes empty rather than null, which splits into no paragraphs.
            if (string.IsNullOrEmpty(www.error))
            {
                textBody = www.text;
            }
            else
            {
                textBody = String.Empty;
                UnityEngine.Debug.LogWarning(string.Format("Pull of URL {0} failed with: {1}", url, www.error));
            }
        }
    }
}
