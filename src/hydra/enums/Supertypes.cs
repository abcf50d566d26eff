/*
 * Two supertypes: Trap is zero and the default, Unique is one.
 */
namespace hydra.enums
{
    public enum Supertypes
    {
        Trap,
        Unique
    }
}
