using System.Collections;
using solnerex.core;
using solnerex.core.alerts;
using solnerex.core.commands;
using solnerex.core.localization;

/// <summary>
/// Queues the server's system message as an alert for the player, confirmed with OK.
/// </summary>
public class SystemMessageCommand : Command
{
	private readonly SystemMessage message;

	public SystemMessageCommand(SystemMessage message)
	{
		this.message = message;
	}

	protected override IEnumerator execute()
	{
		Finder.FindOrThrow<AlertQueue>().Enqueue(new Alert(message.Message, new LocalizedString("common.dialog.ok")));
		yield break;
	}

	public static SystemMessageCommand FromMessage(SystemMessage message)
	{
		return new SystemMessageCommand(message);
	}
}
