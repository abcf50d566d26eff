/*
 * Exposes whether the account is a guest, read from the GuestAccount attribute, and whether it may
 * register. The attribute's version is added to the component version so observers see changes to
 * it.
 */
using System;

using cardinal.src.campaign.data;


using solnerex.core;
using solnerex.core.account;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.progression;
using solnerex.u5bundles.bundles;

using hydra.attributes;

using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account
{
    public class AccountGuestData : VersionedDataComponent
    {
        private readonly ReadOnlyAttribute<bool?> isGuest;
        public AccountGuestData(ReadOnlyAttributes attributes)
        {
            isGuest = attributes.GetAttribute<bool?>(HydraAttributes.GuestAccount);
        }
        public bool IsGuest
        {
            get
            {
                // A null attribute value counts as not a guest.
                return isGuest.Value == true;
            }
        }
        public bool IsRegistartionEligible()
        {
            var camp = CampaignProvider.Find();
            // Only guests who have completed one specific campaign scenario qualify.
            return IsGuest && camp.ScenarioAtIndex(0, 0, 8).Completed;
        }
        public override ulong Version
        {
            get
            {
                var version = base.Version;
                version += isGuest.Version;
                return version;
            }
        }
    }
}
