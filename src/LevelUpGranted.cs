/*
 * Granted level-up reward wrapping the card progression offer it brings.
 */
using cardinal.src.cardProgression;

public class LevelUpGranted : RewardGranted {
    public readonly CardProgressionOffer Offer;

    public LevelUpGranted(CardProgressionOffer offer) {
        Offer = offer;
    }
}
