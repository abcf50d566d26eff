/*
 * Writes a localized solo or versus arena label with a rank number derived from an arena tier,
 * either the yearly best or the current one.
 */
using hydra.enums;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.profile.rendering
{
    [RequireComponent(typeof(Text))]
    public class ProfileArenaModeLabel : Subscriber<cardinal.src.profile.data.ProfileData>
    {
        [UnityEngine.SerializeField]
        private bool IsSoloArena;

        [UnityEngine.SerializeField]
        private bool IsBestDisplay;

        protected override void modelChanged()
        {
            // YearlyBest is the default, and the current Pve or Pvp tier replaces it when
            // IsBestDisplay is off.
            ArenaTiers tier = (ArenaTiers) model.Profile.Arena.YearlyBest;

            string label = IsSoloArena ? "profile.soloarena" : "profile.versusarena";

            if (IsBestDisplay == false)
            {
                tier = (ArenaTiers) (IsSoloArena ? model.Profile.Arena.PveTier : model.Profile.Arena.PvpTier);
            }

            // Ranks count down as tiers rise: tier 0 shows 9 and tier 8 shows 1.
            int tierRankValue = 8 - (int) tier + 1;

            GetComponent<Text>().text = string.Format(L.LT(label), tierRankValue);
        }
    }
}
