/*
 * Data component carrying the desaturation flag that saturation behaviours set in Config.
 */
namespace game.card.config
{
    using solnerex.core.data.composition;

    public class SaturationConfiguration : DataComponent
    {
        public bool Desaturated;
    }
}
