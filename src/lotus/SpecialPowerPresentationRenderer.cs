/*
 * Shows a stage image for the special power stored on the subscribed entity component. Each
 * serialized view pairs a power type with an image. Awake hides every image, and dirtyUpdate reads
 * the entity's power attribute, finds the first view whose type matches and activates that view's
 * image. For ElderGuardian, the image's sprite is then replaced by an icon chosen by the owning
 * player's color, which is looked up through MatchData and PlayerDataManager.
 */
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using zen.attributes;
using zen.data;
using zen.enums;
using zen.src.zen.match;

// User has activated a special power
// Display something on the stage
namespace lotus
{
    public class SpecialPowerPresentationRenderer : VersionedSubscriber<EntityComponent>
    {
        [SerializeField] private List<SpecialPowerViewData> views = null;

        [System.Serializable]
        public class SpecialPowerViewData

        {
            public SpecialPowerTypes powerType;
            public Image image = null;
        }

        private void Awake()
        {
            hideAllViews();
        }

        private void hideAllViews()
        {
            foreach (var view in this.views)
            {
                var image = view.image;
                image.gameObject.SetActive(false);
            }
        }

        protected override void dirtyUpdate()
        {
            // The double Value unwraps both the attribute and the nullable, so this line requires
            // the attribute to hold a power.
            var specialPower = Model.GetAttribute<SpecialPowerTypes?>(LotusAttributes.SpecialPowerType).Value.Value;
            var image = imageForSpecialPower(specialPower);
            image.gameObject.SetActive(true);

            if (specialPower == SpecialPowerTypes.ElderGuardian)
            {
                var player = Model.OwningPlayerID;
                var matchData = Finder.FindOrThrow<MatchData>();
                var color = matchData.Entities.PlayersByAccountID[player].GetOne<PlayerData>().Color;

                PlayerDataManager playerDataManager = Finder.FindOrThrow<PlayerDataManager>();
                var viewData = playerDataManager.PlayerViewDataForColor(color);

                // If no view data exists for that color, the image keeps the sprite set in the
                // inspector.
                if (null != viewData)
                    image.sprite = viewData.ElderGuardianPresentIcon;
            }
        }

        Image imageForSpecialPower(SpecialPowerTypes specialPower)
        {
            foreach (var view in this.views)
            {
                // The first entry with a matching type wins, so a later entry with the same power
                // type is never returned.
                if (view.powerType == specialPower)
                {
                    return view.image;
                }
            }

            return null;
        }
    }
}
