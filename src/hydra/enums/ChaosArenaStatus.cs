/*
 * Visibility and lock states; NotVisible is zero and the default.
 */
namespace hydra.enums
{
    public enum ChaosArenaStatus
    {
        NotVisible,
        VisibleLocked,
        VisibleUnlocked
    }
}
