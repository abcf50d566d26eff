/*
 * Two levels: Normal is zero and the default, Master is one.
 */
namespace hydra.enums
{
    public enum DifficultyLevel
    {
        Normal,
        Master
    }
}
