/*
 * Single member Standard, value zero, which is also the default.
 */
namespace hydra.enums
{
    public enum DeckFormat
    {
        Standard
    }
}
