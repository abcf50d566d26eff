/*
 * Two sides, Left at zero and Right at one, then Invalid at two.
 */
namespace hydra.enums
{
    public enum Areas
    {
        Left,
        Right,
        Invalid
    }
}
