/*
 * Names match event kinds with fixed explicit codes; UNKNOWN is 0, the default of an unset field.
 */
namespace game.src.match.history
{
    public enum EventType
    {
        UNKNOWN = 0,
        Play = 1,
        Attack = 2,
        Activation = 3,
        Trap = 4,
        Prophecy = 5,
        OutOfCards = 6,
        Pilfer = 7,
        LastGasp = 8,
        Trigger = 9
    }
}
