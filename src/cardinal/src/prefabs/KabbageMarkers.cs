/*
 * Sequence markers: end points from zero, flavors starting at 1, and tags and tag restrictions
 * valued 1, 2 and 4, so each value is a distinct bit.
 */
namespace cardinal.src.prefabs {
    public enum KabbageEndPoints {
        Deck,
        Bank,
        Dedications,
        Pond,
        Hand,
        Lanterns
    }

    public enum KabbageFlavors {
        Legendary = 1,
        Guard,
        Big,
        Secondary,
        Beneficial
    }

    public enum SequenceTags {
        ComeIntoPlay = 1,
        Bounce = 2,
        Present = 4
    }

    public enum TagRestrictions {
        Any = 1,
        Must = 2,
        Not = 4
    }
}
