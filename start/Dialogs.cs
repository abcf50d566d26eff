// The engine's part of the start: the first scene's dialogs, as the scene file would set them.
using System;
using UnityEngine;

public static partial class Program
{
    /// <summary>
    /// The first scene's dialogs, kept across scene loads: the common dialogs' prefabs that the
    /// shell's jobs show (the message dialog with its button row, the spinner, the credits and the
    /// settings, each on the one frame), the locator with its roots and modals, and the display
    /// that shows the alert queue's alerts in the message dialog.
    /// </summary>
    private static void createDialogs()
    {
        var ui = new GameObject("Dialogs");
        UnityEngine.Object.DontDestroyOnLoad(ui);
        ui.SetActive(false);
        // Prefabs sit under an inactive holder, so only their copies wake.
        var prefabs = part<RectTransform>(ui.transform);
        prefabs.gameObject.SetActive(false);
        var frame = part<Animator>(prefabs).gameObject.AddComponent<cardinal.src.dialogs.DialogFrame>();
        frame.gameObject.AddComponent<FrameClips>();
        setField(frame, "contentAnchor", part<RectTransform>(frame).gameObject);
        Func<Component, cardinal.src.dialogs.Dialog> prefab = content =>
        {
            var dialog = part<cardinal.src.dialogs.Dialog>(prefabs);
            content.transform.SetParent(dialog.transform);
            setField(dialog, "framePrefab", frame);
            setField(dialog, "content", content.gameObject);
            return dialog;
        };
        var button = part<UnityEngine.UI.Button>(prefabs);
        setField(button.gameObject.AddComponent<DialogButtonRender>(), "button", button.gameObject.AddComponent<core.ui.ugui.SkinnedButton>());
        var buttons = part<cardinal.src.dialogs.dataRenderers.DialogButtons>(prefabs);
        setField(buttons, "buttonPrefab", button.GetComponent<DialogButtonRender>());
        var common = ui.AddComponent<CommonDialogs>();
        var message = prefab(buttons);
        message.gameObject.AddComponent<MessageDialogSounds>();
        setField(common, "messagePrefab", message);
        foreach (var field in new[] { "spinnerPrefab", "credits", "audioOnlySettingsPrefab", "audioVideoSettingsPrefab" })
            setField(common, field, prefab(part<RectTransform>(prefabs)));
        var locator = ui.AddComponent<cardinal.src.dialogs.DialogLocator>();
        setField(locator, "dialogRoot", part<RectTransform>(locator));
        setField(locator, "alertRoot", part<RectTransform>(locator));
        foreach (var field in new[] { "dialogModal", "alertModal" })
        {
            var modal = part<cardinal.dialogs.DialogModal>(locator);
            setField(modal, "modalImage", part<UnityEngine.UI.Image>(modal));
            setField(modal, "button", part<UnityEngine.UI.Button>(modal));
            setField(locator, field, modal);
        }
        ui.AddComponent<AlertDisplay>();
        ui.SetActive(true);
    }
}

/// <summary>
/// A blank placeholder of the dialog frame's open and close animation clips (art, not written):
/// it plays the part of the clips' events, so each frame an opening frame shows its content and
/// signals that it has opened, and a closing frame signals that it has closed.
/// </summary>
public class FrameClips : MonoBehaviour
{
    private void Update()
    {
        var frame = GetComponent<cardinal.src.dialogs.DialogFrame>();
        if (frame.State == cardinal.src.dialogs.DialogState.Opening)
        {
            frame.ShowContent();
            frame.SignalOpenComplete();
        }
        else if (frame.State == cardinal.src.dialogs.DialogState.Closing)
            frame.SignalCloseComplete();
    }
}
