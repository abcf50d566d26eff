/*
 * Endorser that ResignGauntlet awaits to learn whether a resign request is denied.
 */
using solnerex.core.endorsement;

using cardinal.src.gauntlet;

public class ResignGauntletEndorser : SubscribableEndorser<ResignGauntletRequest> {
}
