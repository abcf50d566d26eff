using solnerex.core.endorsement;

/// <summary>
/// Endorser that handlers subscribe to in order to approve or deny concede requests.
/// </summary>
public class ConcedeMatchEndorser : SubscribableEndorser<ConcedeMatchRequest>
{
}

public class ConcedeMatchRequest : Request
{
}

/// <summary>
/// Asks the endorser to approve the concede; once approved, resigns the current match.
/// </summary>
public class ConcedeMatch : solnerex.core.commands.Command
{
	public bool Conceded { get; private set; }

	protected override System.Collections.IEnumerator execute()
	{
		var request = new ConcedeMatchRequest();
		yield return solnerex.core.Finder.FindOrThrow<ConcedeMatchEndorser>().Endorse(request);

		Conceded = !request.Denied;
		if (Conceded)
		{
			yield return new cardinal.match.commands.ResignMatch(HydraMatchData.Find().GameID);
		}
	}
}
