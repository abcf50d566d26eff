/*
 * Shows a localized line either as a player's avatar emote or through the playmat character
 * dialog. It can be built from an emote message or from a player and text directly. With a player,
 * the line is queued on the match and the command waits until the line completes. With a null
 * player, the dialog display is looked up and its tagged-dialog coroutine runs with the text's
 * key.
 */
using System.Collections;
using solnerex.core;
using solnerex.core.account;
using solnerex.core.commands;
using solnerex.core.data.providers;
using solnerex.core.localization;
using solnerex.core.match.commands;
using hydra.match;

public class HydraEmoteCommand : Command
{
	public readonly AccountID Player;
	public readonly LocalizedString Text;

	[MessageCommandConstructorAttribute]
	public HydraEmoteCommand(cardinal.src.WIP.hydra.tutorials.HydraEmote message) : this(message.PlayerID, message.Text)
	{ }

	public HydraEmoteCommand(AccountID player, LocalizedString text)
	{
		Player = player;
		Text = text;
	}

	protected override IEnumerator execute()
	{
	    HydraMatchData match = DataProvider.Get<HydraMatchData>();

        var line = new cardinal.src.emotes.AvatarLine(Text);
        if (Player != null)
		{
			match.EnqueueEmote(Player, line);
		    while (!line.Completed)
		    {
		        yield return null;
		    }
		}
		else
		{
			cardinal.src.match.UI.PlaymatCharacterDialogDisplay characterDialog = Finder.FindOrThrow<cardinal.src.match.UI.PlaymatCharacterDialogDisplay>();
			IEnumerator displayTaggedDialog = characterDialog.DisplayTaggedDialog(Text.Key);
			// Stepping the nested coroutine by hand passes on each of its yields. The command
			// therefore ends only when the dialog does.
			while (displayTaggedDialog.MoveNext())
			{
				yield return displayTaggedDialog.Current;
			}
		}
	}
}
