/*
 * Rarities run from Special at zero to Common at four, then Invalid at five.
 */
namespace hydra.enums
{
    public enum Rarities
    {
        Special,
        Epic,
        Rare,
        Uncommon,
        Common,
        Invalid
    }
}
