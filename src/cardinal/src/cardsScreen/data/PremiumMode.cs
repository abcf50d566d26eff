/*
 * Holds the premium toggle and combines it with soul sight, so unowned premiums are shown only
 * when both are on.
 */
using solnerex.core.data.composition;

namespace cardinal.src.cardsScreen.data
{
    public class PremiumMode : DataComponent, IVersionedModel
    {
        private readonly SoulMode soulSight;

        private bool toggleIsOn;
        private ulong version = 1;

        public PremiumMode(SoulMode soulSight)
        {
            this.soulSight = soulSight;
        }

        public bool ShowUnownedPremiums
        {
            get { return soulSight.IsOn && ToggleIsOn; }
        }

        public bool ToggleIsOn
        {
            get { return toggleIsOn; }
            set
            {
                if (toggleIsOn != value)
                {
                    toggleIsOn = value;
                    version++;
                }
            }
        }

        public ulong Version
        {
            // Summing the two versions means a change to either one raises Version; for example, 1
            // + 3 = 4 becomes 5 after a toggle.
            get { return version + soulSight.Version; }
        }
    }
}
