/*
 * Greys out a forge card stack whose count is below one, reading the stack again from data each
 * time the data changes.
 */
namespace game
{
    using game.card.config;
    using hydra.deckeditor;

    public class ForgeSaturationBehaviour : SaturationBehaviour
    {
        private ArchetypeStack stack;

        protected override void dataChanged()
        {
            base.dataChanged();
            this.data.GetOne(out this.stack);
        }

        protected override void config(SaturationConfiguration satConfig)
        {
            satConfig.Desaturated = this.stack.Count < 1;
        }
    }
}
