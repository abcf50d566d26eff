/*
 * Twenty-three keywords numbered by position, 0 to 22; Invalid is 16, and Pilfer through BeastForm
 * follow it at 17 to 22.
 */
namespace hydra.enums
{
    public enum Keywords
    {
        Prophecy,
        Breakthrough,
        Guard,
        Charge,
        Regenerate,
        Drain,
        Lethal,
        Safestrike,
        Summon,
        Trap,
        LastGasp,
        Ward,
        Activate,
        VFX,
        Rout,
        Indestructible,
        Invalid,
        Pilfer,
        Ongoing,
        Marked,
        Slay,
        Reanimated,
        BeastForm
    }
}
