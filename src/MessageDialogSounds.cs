/*
 * Maps each OpenSounds value to a sound name that can be set in the Inspector, with a default name
 * for each one. DEFAULT and any value the switch does not list return openDefault.
 */
using UnityEngine;

public class MessageDialogSounds : MonoBehaviour {
    #region Open Sounds
    [SerializeField] string openDefault = "Modal_open";
    [SerializeField] string openAlert = "ui_modal_alert";
    [SerializeField] string openDeckSave = "DB_decksaved";
    [SerializeField] string openReward = "ui_reward_generic";
    #endregion

    /// <summary>
    /// Example: Reward returns openReward, while a value cast outside the enum falls through to the
    /// default branch.
    /// </summary>
    public string GetSound(MessageDialog.OpenSounds open) {
        string retval;
        switch(open) {
            case MessageDialog.OpenSounds.Alert:
                retval = openAlert;
                break;
            case MessageDialog.OpenSounds.DeckSave:
                retval = openDeckSave;
                break;
            case MessageDialog.OpenSounds.Reward:
                retval = openReward;
                break;
            default:
                retval = openDefault;
                break;
        }
        return retval;
    }
}
