/*
 * Runs as a command for the lifetime of a matchmaking request. It starts the PvP search
 * transition, registers as a scene-change handler, and shows a spinner while the request is still
 * Requesting. It then waits until the request ends or errors before unregistering. Meanwhile, any
 * scene change first waits out Requesting and cancels the request if it is queued.
 */
using System.Collections;
using System.Collections.Generic;

using cardinal.src.scenes.transitions;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.endorsement;
using solnerex.core.matchmaking;

public class ConquestMatchmakingDisplay : Command, IRequestHandler<SceneChangeRequest>
{
	public ConquestMatchmakingDisplay(State request)
	{
		this.request = request;
	}

	protected override IEnumerator execute()
	{
		transition = Finder.FindOrThrow<AdventureNodesHandleTransition>();
        transition.startPvpSearch();
		endorser = Finder.FindOrThrow<SceneChangeEndorser>();
		endorser.Subscribe(this);
		matchmaking = Finder.FindOrThrow<MatchmakingProvider>();
		// The spinner is shown only if the request hasn't yet left Requesting, and it closes as
		// soon as the status changes.
		if (request.Status == Statuses.Requesting)
		{
			var spinner = new cardinal.src.ui.commands.ShowSpinner();
			CommandUtil.Execute(spinner);
			while (request.Status == Statuses.Requesting)
			{
				yield return null;
			}
			yield return spinner.CloseAndWait();
		}

		// Keeps the handler registered while the request is active, so scene changes in that time
		// go through Handle.
		while (request.IsActive && request.Status != Statuses.Error)
		{
			yield return null;
		}

		endorser.Unsubscribe(this);
	}

	IEnumerator IRequestHandler<SceneChangeRequest>.Handle(SceneChangeRequest data)
	{
		// A cancel cannot be sent before the request is QUEUED, so the scene change waits until it
		// leaves Requesting.
		while (request.Status == Statuses.Requesting)
		{
			yield return null;
		}
		if (request.Status == Statuses.QUEUED)
		{
			matchmaking.CancelRequest();
			yield return null;
		}
	}

	private cardinal.src.scenes.transitions.AdventureNodesHandleTransition transition;

    SceneChangeEndorser endorser;
	MatchmakingProvider matchmaking;
	readonly State request;
}
