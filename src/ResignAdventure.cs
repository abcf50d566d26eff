/*
 * Endorser and request types for resigning an adventure; neither adds members.
 */
using solnerex.core.endorsement;

public class ResignAdventureEndorser : SubscribableEndorser<ResignAdventureRequest> {
}

public class ResignAdventureRequest : Request {
}
