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
