/*
 * Five phase names numbered by position; MainPhase is zero and the default.
 */
using solnerex.core;
namespace hydra.enums
{
    public enum Phases
    {
        MainPhase,
        CleanupPhase,
        DrawPhase,
        StartGame,
        AttackPhase
    }
}
