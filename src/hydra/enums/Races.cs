/*
 * Ten races numbered 0 to 9 from Orc, then Invalid at 10.
 */
namespace hydra.enums
{
    public enum Races
    {
        Orc,
        DarkElf,
        HighElf,
        WoodElf,
        Imperial,
        Argonian,
        Khajiit,
        Nord,
        Breton,
        Redguard,
        Invalid
    }
}
