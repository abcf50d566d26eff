/*
 * Pile locations of a player; Hand is set to 4, skipping 3, so Lane1 is 5 and CreatedCards is 14.
 */
namespace cardinal.src.match {
    public enum PlayerPiles {
        NONE,
        Deck,
        Discard,
        Hand = 4,
        Lane1,
        Lane2,
        Reactions,
        SpellArea,
        RemoveFromGame,
        LeftSupportArea,
        RightSupportArea,
        SurgeStart,
        Side,
        CreatedCards
    }
}
