/*
 * Endorser through which subscribers approve or deny scene change requests.
 */
using solnerex.core.endorsement;

public class SceneChangeEndorser : SubscribableEndorser<SceneChangeRequest>
{
}
