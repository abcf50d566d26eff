/*
 * Three difficulty levels plus Invalid; Easy is zero and the default.
 */
namespace hydra.enums
{
    public enum AIDifficulties
    {
        Easy,
        Medium,
        Hard,
        Invalid
    }
}
