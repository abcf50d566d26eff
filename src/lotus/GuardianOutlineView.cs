/*
 * Shows three outline images for the subscribed player. On each dirty update it looks up the view
 * data for the model's colour and copies its guardian and elder guardian sprites into those
 * images. The player data manager is found once in start, so dirtyUpdate depends on start having
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;
using zen.data;
using zen.enums;

using solnerex.core;

namespace lotus
{
	public class GuardianOutlineView : VersionedSubscriber<PlayerData> {

        [SerializeField]
		private Image guardianOutline = null;

        [SerializeField]
		private Image guardianOutline2 = null;

        [SerializeField]
		private Image elderGuardianOutline = null;

        private PlayerDataManager pdm = null;

        protected override void start() {
            pdm = Finder.FindOrThrow<PlayerDataManager>();
        }

		protected override void dirtyUpdate () {
            bool isActive = null != Model;
            if (isActive) {
                var color = Model.Color;
                var viewData = pdm.PlayerViewDataForColor(color);
                isActive = null != viewData;
                if (isActive) {
                    guardianOutline.sprite = viewData.GuardianOutlineIcon;
                    guardianOutline2.sprite = viewData.GuardianOutlineIcon;
                    elderGuardianOutline.sprite = viewData.ElderGuardianOutlineIcon;
                }
            }
            // All three images are disabled when there is no model or no view data for its colour,
            // so sprites left from an earlier player stay hidden.
            guardianOutline.enabled = isActive;
            guardianOutline2.enabled = isActive;
            elderGuardianOutline.enabled = isActive;
		}
	}
}
