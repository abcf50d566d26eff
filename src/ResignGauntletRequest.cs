/*
 * Request object ResignGauntlet hands to the endorser; its Denied flag decides resignation.
 */
using solnerex.core.endorsement;
using cardinal.src.gauntlet;


public class ResignGauntletRequest : Request {
}
