/*
 * Command that shows a dialog about a crashed server that cannot be canceled and has only a
 * localized OK button, waits on that dialog, then resets the lobby match state with false.
 */
using cardinal.src.dialogs;
using solnerex.core.commands;
using System.Collections;
using UnityEngine;
using solnerex.core;
using cardinal.src.match.data;
using System.Collections.Generic;
using solnerex.core.data.composition;

namespace cardinal.src.match.commands
{
    public class HandlePlaymatServerCrash : Command
    {
        public HandlePlaymatServerCrash() { }

        protected override IEnumerator execute()
        {
            var showError = new DialogBuilder()
                .WithLocalizedTitle("dialog_error_network_error_title")
                .WithLocalizedMessage("dialog_error_platform_server_crashed_message")
                .CanBeCanceled(false)
                .WithLocalizedOkButton("dialog_error_platform_server_crashed_button")
                .WithoutOnOk()
                .Show();

            // Yielding the dialog instance holds the coroutine here, so the reset below runs only
            // after the executor resumes past it.
            yield return showError.instance;
            LobbyMatchReset.Reset(false);
            yield break;
        }
    }

}
