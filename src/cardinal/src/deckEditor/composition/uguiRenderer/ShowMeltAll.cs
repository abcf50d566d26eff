/*
 * Drives the sell-extras button from a MeltAllModel and its SoulMode component. The button shows
 * when soul mode is on or the platform is desktop. It is clickable, and its effect object shows,
 * only when melting would give a profit. A click opens the melt-all dialog, and the premium filter
 * follows soul mode.
 */
using System;
using cardinal.src.commerce.commands;
using cardinal.src.cardsScreen.data;
using cardinal.src.dialogs;
using solnerex.core.data.composition;
using solnerex.core.commands;
using solnerex.core.platform;
using game.commerce;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.deckEditor.composition.uguiRenderer
{
    public class ShowMeltAll : VersionedSubscriber<MeltAllModel>
    {
		private SoulMode soulMode;

        [SerializeField]
        private Button sellExtrasButton;

        [SerializeField]
        private GameObject viewPremiumFilter;

        [SerializeField]
        private GameObject meltAllDialogPrefab;

        [SerializeField]
        private GameObject vfxObject;

        protected override void modelChanged()
        {
			base.modelChanged();

            // SoulMode is fetched again for each new model; its version feeds the version below,
            // so toggling soul mode also triggers dirtyUpdate.
            soulMode = this.model.GetOne<SoulMode>();
        }

        private void Awake()
        {
            // Hidden and disabled until the first dirtyUpdate.
            sellExtrasButton.gameObject.SetActive(false);
            sellExtrasButton.interactable = false;
            sellExtrasButton.onClick.AddListener(showMeltAll);
        }

        protected override void dirtyUpdate()
        {
            bool canShow = soulMode.IsOn || PlatformUtil.CurrentPlatform == cardinal.src.platform.CardinalPlatformUtil.DESKTOP;
            sellExtrasButton.gameObject.SetActive(canShow);
            viewPremiumFilter.SetActive(soulMode.IsOn);

			bool canMelt = Model.TotalProfit > 0;

			this.sellExtrasButton.interactable = canMelt;

			// we only want to show the vfx when the player can sell card. 
			vfxObject.SetActive(canMelt);
        }

        private void showMeltAll()
        {
            CommandUtil.Execute(new ShowMeltAllDialog(GameObjectUtil.GetMonoInterface<IDialog>(meltAllDialogPrefab)));
        }

        protected override ulong version
        {
            get
            {
                // Before a model is set, soul mode adds nothing and only the base version counts.
                return base.version + (soulMode == null ? 0 : soulMode.Version);
            }
        }
    }
}
