/*
 * Open-sound data whose sound name is looked up for the given enum value on the message prefab's
 * MessageDialogSounds.
 */
using UnityEngine;

public class MessageDialogOpenSoundData : DialogOpenSoundData {
    public MessageDialogOpenSoundData(MessageDialog.OpenSounds sound) : base(CommonDialogs.Find().MessagePrefab.GetComponent<MessageDialogSounds>().GetSound(sound)) { }
}
