/*
 * Four gender values; Female is zero, Unknown is last at three.
 */
namespace hydra.enums
{
    public enum GenderTypes
    {
        Female,
        Male,
        Neuter,
        Unknown
    }
}
