/*
 * Writes the support card's charge label from the subscribed edict charges and from other
 * components of the same data. modelChanged caches the type, suppress-effect and optional shout
 * components. dirtyUpdate then picks one label by subtype in a fixed priority: trap, then shout,
 * then ongoing, then uses, else empty. The version also counts the shout data's version, so a
 * change in shout level redraws the label.
 */
using solnerex.core;
using hydra.enums;
using cardinal.data;
using UnityEngine;

namespace cardinal.src.edicts
{
    public class SupportChargeRenderer : VersionedSubscriber<HydraEdictCharges>
    {
        [SerializeField] private FreeTypePluginTextArea supportChargeLabel;

        private HydraCardTypeData typeData;
        private HydraSuppressEffectData suppressEffects;
        private ShoutCardData shoutData;

        private const string usesToken = "card.asset.label.uses";
        private const string trapToken = "card.asset.label.trap";
        private const string ongoingToken = "card.asset.label.ongoing";
        private const string unlimitedToken = "card.asset.label.unlimited";
        private const string shoutToken = "shout.template.level.text";
            
        protected override void modelChanged()
        {
            // Shout data is optional; it stays null when absent, and version then ignores it.
            data.TryGetOne(out shoutData);
            typeData = data.GetOne<HydraCardTypeData>();
            suppressEffects = data.GetOne<HydraSuppressEffectData>();
        }

        protected override void dirtyUpdate()
        {
            string supportLabel;
            // Order matters: a card with both Trap and Uses subtypes shows the trap label.
            if (typeData.Subtypes.Contains(Subtypes.Trap))
            {
                supportLabel = L.LT(trapToken);
            }
            else if (typeData.Subtypes.Contains(Subtypes.Shout))
            {
                supportLabel = L.LT(shoutToken, shoutData.DisplayedLevel);
            }
            else if (typeData.Subtypes.Contains(Subtypes.Ongoing))
            {
                supportLabel = L.LT(ongoingToken);
            }
            else if (typeData.Subtypes.Contains(Subtypes.Uses))
            {
                var edictData = model as EntityEdictCharges;
                // Shows the count, e.g. 3 charges fills the uses label with 3. The uses label gets
                // the unlimited text instead when effects say charges aren't used, or when the
                // model is an EntityEdictCharges that is not Chargeable.
                if (!suppressEffects.Has(SuppressEffects.DoesntUseSupportCharges) && (edictData == null || edictData.Chargeable))
                {
                    supportLabel = L.LT(usesToken, model.Charges);
                }
                else
                {
                    supportLabel = L.LT(usesToken, L.LT(unlimitedToken));
                }
            }
            else
            {
                supportLabel = string.Empty;
            }

            supportChargeLabel.Text = supportLabel;
        }

        protected override ulong version
        {
            get
            {
                var version = base.version;
                if(shoutData != null)
                {
                    version += shoutData.Version;
                }
                return version;
            }
        }
       
    }
}
