/*
 * Factory for message dialog compositions. Every Create overload ends in the LocalizedString
 * version that adds title, message, return and open-sound data, and the button overloads then add
 * DialogButtonsData. The string overloads wrap each key in a LocalizedString first. Overloads
 * without a sound use OpenSounds.DEFAULT.
 */
using System.Linq;
using solnerex.core.localization;
using solnerex.core.data.composition;

public static class MessageDialog {
	public static DataComposition Create(string titleKey, string messageKey) {
		return Create(
			new LocalizedString(titleKey),
			new LocalizedString(messageKey)
		);
	}

	public static DataComposition Create(string titleKey, string messageKey, OpenSounds sound) {
		return Create(
			new LocalizedString(titleKey),
			new LocalizedString(messageKey),
			sound
		);
	}

	/// <summary>
	/// Each button key becomes a button label, and the buttons keep the order of the keys.
	/// </summary>
	public static DataComposition Create(string titleKey, string messageKey, bool cornerClosable, params string[] buttons) {
		return addButtons(Create(titleKey, messageKey), cornerClosable, buttons.Select((button) => new LocalizedString(button)));
	}

	public static DataComposition Create(string titleKey, string messageKey, OpenSounds sound, bool cornerClosable, params string[] buttons) {
		return addButtons(Create(titleKey, messageKey, sound), cornerClosable, buttons.Select((button) => new LocalizedString(button)));
	}

	/// <summary>
	/// MessageDialogSounds maps these values to sound names, and any value it does not list falls
	/// back to the default sound.
	/// </summary>
	public enum OpenSounds {
		DEFAULT,
		Alert,
		DeckSave,
		Reward
	}

	public static DataComposition Create(LocalizedString title, LocalizedString message) {
		return Create(title, message, OpenSounds.DEFAULT);
	}

	public static DataComposition Create(LocalizedString title, LocalizedString message, OpenSounds sound) {
		DataComposition retval = new DataComposition();
		retval.Add(new DialogTitleData(title));
		retval.Add(new DialogMessageData(message));
		// DialogReturnData starts at -1 until the dialog records which button was clicked.
		retval.Add(new DialogReturnData());
        // Resolving the sound reads the message prefab through CommonDialogs, so that prefab must
        // carry a MessageDialogSounds component whenever a dialog is built.
        retval.Add(new MessageDialogOpenSoundData(sound));
		return retval;
	}

	public static DataComposition Create(LocalizedString title, LocalizedString message, bool cornerClosable, params LocalizedString[] buttons) {
		return addButtons(Create(title, message), cornerClosable, buttons);
	}

	public static DataComposition Create(LocalizedString title, LocalizedString message, OpenSounds sound, bool cornerClosable, params LocalizedString[] buttons) {
		return addButtons(Create(title, message, sound), cornerClosable, buttons);
	}

	static DataComposition addButtons(DataComposition retval, bool cornerClosable, System.Collections.Generic.IEnumerable<LocalizedString> buttons) {
		// Buttons are built with the default flavor and enabled. cornerClosable also sets whether
		// modal cancel is allowed.
		retval.Add(new DialogButtonsData(cornerClosable, buttons.Select((button) => new SimpleDialogButtonModel(button))));
		return retval;
	}
}
