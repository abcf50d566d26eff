
/*
 * Twenty-four effect names numbered by position, 0 to 23, with no explicit values and no Flags
 * attribute, so each value names one effect and inserting a member shifts every later number;
 * DefendsInAnyLane is 23.
 */
namespace hydra.enums
{
    public enum SuppressEffects
    {
        AttacksInAnyLane,
        CannotBeDamagedWhileAttacking,
        CannotGainCover,
        CannotReact,
        CannotPlayCreaturesHere,
        DontDrawOnShieldDestruction,
        IgnoresGuard,
        IgnoresGuardForMarks,
        ShadowLane,
        Silence,
        SuperGuard,
        CannotTriggerTraps,
        DoesntUseSupportCharges,
        DealsCombatDamageToAllInLane,
        CantBeSilenced,
        SuppressComeIntoPlayEvent,
        CantBeShackled,
        DoesntLoseCoverAtEOT,
        ChooseCard1of3,
        CantBeDamagedVFX,
        ImmuneToLethal,
        CanAttackFriendlyCreatures,
        PlaceholderEntity,
        DefendsInAnyLane
    }
}
