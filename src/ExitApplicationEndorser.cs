/*
 * Endorser and empty request type for approving an application exit.
 */
using solnerex.core.endorsement;

public class ExitApplicationEndorser : SubscribableEndorser<ExitApplicationRequest>
{
}

public class ExitApplicationRequest : Request
{
}
